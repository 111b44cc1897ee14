/*
 * Hosts a vertical stack of child plot controls (Plot1D or Plot2D, one per PlotData) and their
 * PlotAxis controls, lays them out, and lets the user place two selection markers or zoom with the
 * mouse. Add builds a plot and subscribes to its data's BoundsChanged event. SetDataBounds then
 * merges the 1D ranges into each plot's default view, and ResizePlots positions the children.
 * Children forward their input through the call* methods into the mouse and key overrides, which
 * route drags through HandleSelection into leftSelected and rightSelected and raise SelectionSet.
 * OnPaint then draws the lines. BeginInit and EndInit batch changes through the initializing flag,
 * and the area can also print across pages or draw onto any Graphics.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Garvaren.Common.Plotting
{
	/// <summary>
	/// A Control containing a collection of Plots, each of which displays an
	/// array of floats.
	/// </summary>
	public class PlotArea : UserControl, IEnumerable<Plot>, ISupportInitialize
	{
		/// <summary>
		/// Passed to LoadImage as its uType argument, so LoadCursor asks for a cursor image rather
		/// than a bitmap or icon.
		/// </summary>
		private const uint IMAGE_CURSOR = 2;

		[System.Runtime.InteropServices.DllImport("user32.dll",
			CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		private static extern IntPtr LoadCursorFromFile(string str);

		/// <summary>
		/// Called by LoadCursor with the module's instance handle and an integer resource id passed
		/// as the name pointer.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll",
			CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		private static extern IntPtr LoadImage(IntPtr hinst, IntPtr lpszName,
			uint uType, int cxDesired, int cyDesired, uint fuLoad);

		/// <summary>
		/// Records what the current mouse drag moves. None is the state between drags, Zoom marks
		/// out a zoom rectangle, and Left and Right move one selection marker each. OnMouseDown
		/// sets it, and OnMouseUp and Clear reset it.
		/// </summary>
		internal enum Dragging { None, Zoom, Left, Right };

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Loaded once in the constructor; SetCursor picks between the two while zoom mode is on,
		/// according to whether Shift is held.
		/// </summary>
		private Cursor cursorZoomIn;
		private Cursor cursorZoomOut;

		/// <summary>
		/// List order is the top-to-bottom layout order and the print order, and each plot's Index
		/// matches its position here; Remove renumbers after a removal.
		/// </summary>
		private List<Plot> plots = new List<Plot>();

		/// <summary>
		/// With AxisPerPlot on this holds one axis per 1D plot. In shared mode, Add and the
		/// AxisPerPlot setter create an axis only while none exists, and ResizePlots, Print and
		/// Draw use plotAxes[0] as the shared axis.
		/// </summary>
		private List<PlotAxis> plotAxes = new List<PlotAxis>();

		/// <summary>
		/// Union of every 1D plot's data bounds, adjusted for logarithmic mode, as built by
		/// SetDataBounds; in shared-axis mode its X range becomes each 1D plot's default X range.
		/// </summary>
		private PlotBounds dataBounds;

		/// <summary>
		/// True between BeginInit and EndInit; ResizePlots returns at once while it is set, and
		/// bounds changes, Remove and Clear skip their repaint or event.
		/// </summary>
		private bool initializing = false;

		/// <summary>
		/// The cursor SetCursor last applied, compared so children are only reassigned when the
		/// cursor really changes.
		/// </summary>
		private Cursor lastCursor;

		/// <summary>
		/// The selection made during the current drag, cleared on each mouse press. While it is
		/// set, OnMouseMove keeps using its plot and HandleSelection only searches its PlotLine, so
		/// a drag stays on the line it started on even if the pointer crosses into another plot.
		/// </summary>
		private GraphSelection plotSelection = null;

		private Color leftLineColor = Color.Red;
		private Color rightLineColor = Color.DarkMagenta;
		private Color axisColor = Color.Black;
		private Color axisValLineColor = Color.Gainsboro;
		private bool allowSelect = true;
		private bool showZeroLine = true;
		private bool showAxisValueLines = false;
		private bool axisPerPlot = false;
		private bool snapToPoints = false;
		private bool isLogarithmic = false;
		private bool isOrthogonal = false;
		private double zoomFactor = 5.0;
		private bool zoomModeOn = false;

		private Dragging currentlyDragging = Dragging.None;

		/// <summary>
		/// Point is in the owning plot's client coordinates (drawing adds Plot.Left and Plot.Top),
		/// while PlotPoint holds the data value and the PlotLine it lies on; either field may be
		/// null.
		/// </summary>
		private GraphSelection leftSelected;
		private GraphSelection rightSelected;

		/// <summary>
		/// Print layout values; doc_PrintPage uses all of them, and Draw also uses plotPrintMargin
		/// as the gap between plots and axes.
		/// </summary>
		private int plotPrintHeight = 250;
		private int plotPrintMargin = 20;
		private int plotLeftMargin = 100;
		private int plotLabelMargin = 4;

		/// <summary>
		/// Index of the last plot sent to the printer, -1 before the first page; each PrintPage
		/// call resumes at the next index, which is how plots spill onto later pages.
		/// </summary>
		private int iLastPrinted = -1;

		/// <summary>
		/// ResizePlots never sizes a plot below this, and Draw skips drawing altogether when the
		/// space per plot is smaller.
		/// </summary>
		private Size minPlotSize = new Size(425, 50);

		/// <summary>
		/// Plots that a zoom hid; zooming out to the default range shows them again.
		/// </summary>
		private List<Plot> hiddenByZoom = new List<Plot>();

		/// <summary>
		/// Initializes a new instance of PlotArea.
		/// </summary>
		public PlotArea()
		{
			// The control is set up first; the two cursors then come from resource ids in this
			// assembly, and each falls back to DefaultCursor if LoadCursor cannot load it.
			InitializeComponent();
			this.cursorZoomIn = LoadCursor(101);
			this.cursorZoomOut = LoadCursor(102);
		}

		#region Public Properties

		/// <summary>
		/// The color of the left selection line.
		/// </summary>
		[DefaultValue(typeof(Color), "Red"),
		Description("The color of the left selection line.")]
		public Color LeftLineColor
		{
			get { return leftLineColor; }
			set { leftLineColor = value; }
		}

		/// <summary>
		/// The color of the right selection line.
		/// </summary>
		[DefaultValue(typeof(Color), "DarkMagenta"),
		Description("The color of the right selection line.")]
		public Color RightLineColor
		{
			get { return rightLineColor; }
			set { rightLineColor = value; }
		}

		/// <summary>
		/// The color of the axes.
		/// </summary>
		[DefaultValue(typeof(Color), "Black"),
		Description("The color of the axes.")]
		public Color AxisColor
		{
			get { return axisColor; }
			set { axisColor = value; }
		}

		/// <summary>
		/// The color of the dashed lines drawn at each axis tick mark.
		/// </summary>
		[DefaultValue(typeof(Color), "Gainsboro"),
		Description("The color of the dashed lines drawn at each axis tick mark.")]
		public Color AxisValLineColor
		{
			get { return axisValLineColor; }
			set { axisValLineColor = value; }
		}

		/// <summary>
		/// Set to <code>false</code> to prevent the selection lines from
		/// displaying and selection events from being thrown.  Also disables
		/// zoom mode.
		/// </summary>
		[DefaultValue(true),
		Description("Set to false to prevent the selection lines from " +
			"displaying and selection events from being thrown.  " +
			"Also disables zoom mode.")]
		public bool AllowSelect
		{
			get { return allowSelect; }
			set { allowSelect = value; }
		}

		/// <summary>
		/// If <code>true</code>, shows a horizontal line at x = 0
		/// (or x = -180, for phase plots).
		/// </summary>
		[DefaultValue(true),
		Description("If true, shows a horizontal line at x = 0 (or " +
			"x = -180, for phase plots).")]
		public bool ShowZeroLine
		{
			get { return showZeroLine; }
			set { showZeroLine = value; }
		}

		/// <summary>
		/// If <code>true</code>, draws a dashed vertical line at each tick
		/// mark on the x-axis, and, for 2D plots, a dashed horizontal line
		/// at each tick mark on the y-axis.
		/// </summary>
		[DefaultValue(false),
		Description("If true, draws a dashed vertical line at each tick " +
			"mark on the x-axis, and, for 2D plots, a dashed horizontal " +
			"line at each tick mark on the y-axis.")]
		public bool ShowAxisValueLines
		{
			get { return showAxisValueLines; }
			set { showAxisValueLines = value; }
		}

		/// <summary>
		/// If <code>true</code>, each 1D plot has its own x-axis.  If
		/// <code>false</code>, they all share a single x-axis.
		/// </summary>
		[DefaultValue(false),
		Description("If true, each 1D plot has its own x-axis.  If false, " +
			"they all share a single x-axis.")]
		public bool AxisPerPlot
		{
			get { return axisPerPlot; }
			set
			{
				// Rebuilds the axes from scratch: every existing axis is removed and disposed. An
				// axis is then added to each 1D plot, or, when sharing, only to the first 1D plot
				// because of the break, and the children are laid out again.
				axisPerPlot = value;
				foreach (PlotAxis axis in plotAxes)
				{
					Controls.Remove(axis);
					axis.Dispose();
				}
				plotAxes.Clear();
				foreach (Plot plot in plots)
				{
					if (plot is Plot1D)
					{
						AddAxis((Plot1D)plot);
						if (!axisPerPlot) break;
					}
				}
				ResizePlots();
			}
		}

		/// <summary>
		/// If <code>true</code>, selection snaps to defined points; if
		/// <code>false</code>, interpolates
		/// </summary>
		[DefaultValue(false),
		Description("If true, selection snaps to defined points; if false, " +
			"interpolates")]
		public bool SnapToPoints
		{
			get { return snapToPoints; }
			set { snapToPoints = value; }
		}

		/// <summary>
		/// If <code>true</code>, 1D plots plot the x-axis logarithmically
		/// (ignoring negative values) instead of linearly.  Units 
		/// (including onscreen displays) remain the same.
		/// </summary>
		[DefaultValue(false),
		Description("If true, 1D graphs plot x-axis logarithmically " +
			"instead of linearly.")]
		public bool Logarithmic
		{
			get { return isLogarithmic; }
			set
			{
				// Each plot refreshes its own bounds first, then the area merges them again;
				// SetDataBounds applies FixLogarithmic itself when the flag is on.
				isLogarithmic = value;
				foreach (Plot plot in plots)
					plot.SetDataBounds();
				SetDataBounds();
			}
		}

		/// <summary>
		/// If <code>true</code>, 2D plots are squares instead of fitting
		/// to the available space.
		/// </summary>
		[DefaultValue(false),
		Description("If true, 2D plots are squares instead of fitting " +
			"to the available space.")]
		public bool Orthogonal
		{
			get { return isOrthogonal; }
			set { isOrthogonal = value; }
		}

		/// <summary>
		/// Scale factor to zoom in or out by.
		/// </summary>
		[DefaultValue(5.0),
		Description("Scale factor to zoom in or out by.")]
		public double ZoomFactor
		{
			get { return zoomFactor; }
			set { zoomFactor = value; }
		}

		/// <summary>
		/// If <code>true</code>, zoom mode is on.
		/// </summary>
		[Browsable(false)]
		public bool ZoomMode
		{
			// The getter reports off whenever AllowSelect is false, even if zoomModeOn is set. The
			// setter swaps the cursor and clears both selections, which also invalidates their old
			// lines.
			get { return (zoomModeOn && allowSelect); }
			set
			{
				zoomModeOn = value;
				SetCursor();
				Deselect();
			}
		}

		internal Dragging CurrentlyDragging
		{
			get { return currentlyDragging; }
			set { currentlyDragging = value; }
		}

		/// <summary>
		/// The left selection, or <code>null</code>.
		/// </summary>
		[Browsable(false)]
		public GraphSelection LeftSelected
		{
			get { return leftSelected; }
			internal set
			{
				// Each assignment raises SelectionSet with both current selections.
				leftSelected = value;
				OnSelectionSet();
			}
		}

		/// <summary>
		/// The right selection, or <code>null</code>.
		/// </summary>
		[Browsable(false)]
		public GraphSelection RightSelected
		{
			get { return rightSelected; }
			internal set
			{
				rightSelected = value;
				OnSelectionSet();
			}
		}

		/// <summary>
		/// The height, in pixels, each plot will be when printed.
		/// </summary>
		[DefaultValue(250),
		Description("The height, in pixels, each plot will be when printed.")]
		public int PlotPrintHeight
		{
			get { return plotPrintHeight; }
			set { plotPrintHeight = value; }
		}
		/// <summary>
		/// The margin, in pixels, between successive plots when printed.
		/// </summary>
		[DefaultValue(20),
		Description("The margin, in pixels, between successive plots when printed.")]
		public int PlotPrintMargin
		{
			get { return plotPrintMargin; }
			set { plotPrintMargin = value; }
		}
		/// <summary>
		/// The size, in pixels, of the distance between the left edge of the plot
		/// and the y-axis.  Increase this if the y-axis labels are gettings
		/// smooshed.
		/// </summary>
		[DefaultValue(100),
		Description("The size, in pixels, of the distance between the left edge " +
			"of the plot and the y-axis.  Increase this if the y-axis labels are " +
			"gettings smooshed.")]
		public int PlotLeftMargin
		{
			get { return plotLeftMargin; }
			set { plotLeftMargin = value; }
		}
		/// <summary>
		/// The size, in pixels, of the distance between the y-axis labels for
		/// successive lines on the same plot.
		/// </summary>
		[DefaultValue(4),
		Description("The size, in pixels, of the distance between the y-axis " +
			"labels for successive lines on the same plot.")]
		public int PlotLabelMargin
		{
			get { return plotLabelMargin; }
			set { plotLabelMargin = value; }
		}
		/// <summary>
		/// The minimum size of each plot.
		/// </summary>
		[DefaultValue(typeof(Size), "425,50"),
		Description("The minimum size of each plot.")]
		public Size MinPlotSize
		{
			get { return minPlotSize; }
			set
			{
				// Existing plots take the new minimum size at once.
				minPlotSize = value;
				foreach (Plot plot in plots)
					plot.MinimumSize = minPlotSize;
			}
		}


		/// <summary>
		/// Access the plots by index.
		/// </summary>
		/// <param name="index">Index of the plot.</param>
		/// <returns>The Plot at index <code>index</code>.</returns>
		[Browsable(false)]
		public Plot this[int index]
		{
			get { return plots[index]; }
		}

		/// <summary>
		/// Access the plot corresponding to <code>plotData</code>.
		/// </summary>
		[Browsable(false)]
		public Plot this[PlotData plotData]
		{
			get
			{
				// Linear search by reference on PlotData; returns null when no plot shows that
				// data.
				Plot result = null;
				foreach (Plot plot in plots)
				{
					if (plot.PlotData == plotData)
					{
						result = plot;
						break;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// The number of Plots.
		/// </summary>
		[Browsable(false)]
		public int Count
		{
			get { return plots.Count; }
		}

		#endregion

		/// <summary>
		/// The shared x-axis, if applicable.
		/// </summary>
		[Browsable(false)]
		public PlotAxis Axis
		{
			get
			{
				// Returns the axis only in shared mode with exactly one axis present; in per-plot
				// mode, or with no 1D plot, this is null.
				if (!axisPerPlot && plotAxes.Count == 1)
					return plotAxes[0];
				return null;
			}
		}
		
		#region Events

		/// <summary>
		/// The delegate for the SelectionSet event.
		/// </summary>
		public event SelectionSetEventHandler SelectionSet;

		/// <summary>
		/// The delegate for the PlotMouseDown event.
		/// </summary>
		public event PlotMouseEventHandler MouseDown;

		#endregion
		#region UserControl Overrides

		protected override void OnResize(EventArgs e)
		{
			// The plots are laid out again before the base class raises Resize, so handlers see
			// the new layout.
			ResizePlots();
			base.OnResize(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The base class paints the background, and the selection lines are then drawn onto
			// this control's surface.
			base.OnPaint(e);
			DrawSelectionLines(e.Graphics);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			// Wraps the base call in a batch unless one is already open, so any layout it triggers
			// is skipped and EndInit does a single ResizePlots once the control is visible.
			bool wasInitializing = initializing;

			if (!wasInitializing) BeginInit();
			base.OnVisibleChanged(e);
			if (!wasInitializing) EndInit();
		}

		protected override void OnLeave(EventArgs e)
		{
			// In zoom mode, when Bounds contains MousePosition, focus is taken back and the base
			// Leave handling is skipped, so key events (Shift switching the zoom cursor) keep
			// arriving here.
			if (zoomModeOn && this.Bounds.Contains(MousePosition))
			{
				Select();
				Focus();
				return;
			}
			base.OnLeave(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Shift may have been pressed, which switches between the zoom-in and zoom-out
			// cursors.
			base.OnKeyDown(e);
			SetCursor();
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			SetCursor();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);

			// Taking focus on entry lets the Shift key reach OnKeyDown and OnKeyUp while the
			// pointer is over the area.
			if (zoomModeOn)
			{
				Select();
				Focus();
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			// A new press forgets the previous drag's line so the nearest line is picked afresh;
			// Capture keeps move and up events coming here even when the pointer leaves the
			// control.
			plotSelection = null;
			Capture = true;

			if (allowSelect)
			{
				if (zoomModeOn)
				{
					// In zoom mode only a non-right button without Shift starts a zoom rectangle;
					// a right click or Shift-click does nothing here and zooms out in OnMouseUp.
					if (e.Button != MouseButtons.Right &&
					    ((Control.ModifierKeys & Keys.Shift) != Keys.Shift))
					{
						currentlyDragging = Dragging.Zoom;
						HandleSelection(e, GetPlotFromMouseEventArgs(e));
					}
				}
				else
				{
					// A right click, Shift, or a press within 5 px horizontally of the right line
					// grabs the right marker; anything else moves the left one. Example: right
					// line at X = 120 and press at X = 123 gives |120 − 123| = 3 < 5, so the right
					// marker is dragged.
					if (e.Button == MouseButtons.Right ||
					    (Control.ModifierKeys & Keys.Shift) == Keys.Shift ||
					    (rightSelected != null && Math.Abs(rightSelected.Point.X -
					     e.Location.X) < 5))
						currentlyDragging = Dragging.Right;
					else
						currentlyDragging = Dragging.Left;
					Plot thisPlot = GetPlotFromMouseEventArgs(e);
					// The cursor shows how the marker moves: sideways only on a 1D plot, in both
					// directions on a 2D plot.
					if (thisPlot is Plot1D)
						Cursor = Cursors.SizeWE;
					else if (thisPlot is Plot2D)
						Cursor = Cursors.SizeAll;
					HandleSelection(e, thisPlot);
				}
			}

			// Raised even when selection is disabled; the plot argument is null when the press is
			// not over a plot.
			if (MouseDown != null)
				MouseDown(this, new PlotMouseEventArgs(e, GetPlotFromMouseEventArgs(e)));
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// Mid-drag the plot where the drag began is used, not the one under the pointer.
			Plot thisPlot = (plotSelection == null ?
				GetPlotFromMouseEventArgs(e) : plotSelection.Plot);

			if (thisPlot != null && allowSelect)
			{
				// Hover feedback when nothing is being dragged outside zoom mode: on 1D plots the
				// cursor changes within 5 px of either line's X, and on 2D plots both X and Y must
				// be within 5 px of a marker.
				if (!zoomModeOn && currentlyDragging == Dragging.None)
				{
					if (thisPlot is Plot1D)
					{
						if ((leftSelected != null &&
							Math.Abs(leftSelected.Point.X - e.Location.X) < 5) ||
							(rightSelected != null &&
							Math.Abs(rightSelected.Point.X - e.Location.X) < 5))
							Cursor = Cursors.SizeWE;
						else
							Cursor = DefaultCursor;
					}
					else
					{
						if ((leftSelected != null && 
							Math.Abs(leftSelected.Point.X - e.Location.X) < 5 &&
							Math.Abs(leftSelected.Point.Y - e.Location.Y) < 5) ||
							(rightSelected != null &&
							Math.Abs(rightSelected.Point.X - e.Location.X) < 5 &&
							Math.Abs(rightSelected.Point.Y - e.Location.Y) < 5))
							Cursor = Cursors.SizeAll;
						else
							Cursor = DefaultCursor;
					}
				}

				// Called on every move; HandleSelection does nothing while currentlyDragging is
				// None, so plain hovering leaves the selections alone.
				HandleSelection(e, thisPlot);
			}
		}

		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			// Ends the capture taken in OnMouseDown.
			Capture = false;

			if (allowSelect)
			{
				if (zoomModeOn)
				{
					// Right button or Shift zooms out by one factor. A drag that left two
					// selections at different X zooms to them. Otherwise the release is taken as a
					// click and zooms in around that point.
					if (e.Button == MouseButtons.Right ||
					    ((Control.ModifierKeys & Keys.Shift) == Keys.Shift))
						ZoomOut(false);
					else if (leftSelected != null && rightSelected != null &&
					         leftSelected.PlotPoint.X != rightSelected.PlotPoint.X)
						ZoomIn(leftSelected, rightSelected);
					else
					{
						// Under Mono a release without motion comes in the coordinates of the plot
						// that got the press, so the position is taken in this control's own.
						Point location = PointToClient(MousePosition);
						e = new MouseEventArgs(e.Button, e.Clicks, location.X, location.Y, e.Delta);
						Plot selectedPlot = GetPlotFromMouseEventArgs(e);
						if (selectedPlot != null)
							ZoomIn(selectedPlot, e.Location);
					}
				}
				else
					Cursor = DefaultCursor;
				// Ends the drag, so later moves only update the hover cursor.
				currentlyDragging = Dragging.None;
			}
		}

		#endregion

		/// <summary>
		/// The order matters: the merged bounds and default views are recomputed first, then both
		/// selections are clamped into the possibly changed view bounds and re-matched to their
		/// lines before listeners hear of them.
		/// </summary>
		private void plotData_BoundsChanged(object sender, EventArgs e)
		{
			SetDataBounds();
			FixSelection(ref leftSelected);
			FixSelection(ref rightSelected);
			OnSelectionSet();
			if (!initializing) Refresh();
		}

		#region IEnumerable<Plot> Members

		/// <summary>
		/// Gets an enumerator.
		/// </summary>
		/// <returns>An enumerator.</returns>
		public IEnumerator<Plot> GetEnumerator()
		{
			// Enumerates the live list, so adding or removing plots during enumeration makes List
			// throw.
			return plots.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Gets an enumerator.
		/// </summary>
		/// <returns>An enumerator.</returns>
		System.Collections.IEnumerator
			System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

		#region ISupportInitialize Members

		/// <summary>
		/// Call whenever you're about to add or change a number of plats at
		/// once.  Prevents unnecessary redrawing.
		/// Call <code>EndInit</code> when you're done.
		/// </summary>
		public void BeginInit()
		{
			// Not counted: one EndInit ends any number of BeginInit calls, which is why AddRange
			// and OnVisibleChanged save and check the earlier state.
			initializing = true;
		}

		/// <summary>
		/// Call after adding or removing plots.
		/// </summary>
		public void EndInit()
		{
			initializing = false;
			// Lays out once for the whole batch, and only when the control is visible.
			if (this.Visible)
				ResizePlots();
		}

		#endregion
		#region Public Methods

		/// <summary>
		/// Raises the SelectionSet event.
		/// </summary>
		public void OnSelectionSet()
		{
			// Either selection in the event arguments may be null.
			if (SelectionSet != null)
				SelectionSet(this, new SelectionSetEventArgs(leftSelected, rightSelected));
		}

		/// <summary>
		/// The pointer is over an axis, where no selection cursor applies.
		/// </summary>
		internal void OnPlotAxisMouseEnter(EventArgs e)
		{
			Cursor = DefaultCursor;
		}

		#region Add/Remove PlotDatas/Plots

		/// <summary>
		/// Adds a new Plot, corresponding to plotData, to the plotArea.
		/// </summary>
		/// <param name="plotData">The data to be plotted.</param>
		public void Add(PlotData plotData)
		{
			// Null data and data already shown (compared by reference) are both rejected before
			// anything is created.
			if (plotData == null)
				throw new ArgumentNullException("plotData", "PlotData cannot be null.");

			foreach (Plot plot in plots)
			{
				if (plot.PlotData == plotData)
					throw new ArgumentException("The given PlotData already exists in this PlotArea.", "plotData");
			}

			Plot newPlot;
			// The flags are passed in at creation: Orthogonal for 2D, Logarithmic and ShowZeroLine
			// for 1D. A 1D plot gets an axis when each plot has its own or no axis exists yet.
			if (plotData.TwoDimensional)
			{
				newPlot = new Plot2D(plotData, isOrthogonal);
			}
			else
			{
				newPlot = new Plot1D(plotData, isLogarithmic, showZeroLine);
				if (axisPerPlot || plotAxes.Count == 0)
					AddAxis((Plot1D)newPlot);
			}
			// Index is set before adding, so it equals the plot's position in the list.
			newPlot.Index = plots.Count;
			plots.Add(newPlot);
			Controls.Add(newPlot);
			// Subscribing makes later data changes re-merge the bounds through
			// plotData_BoundsChanged.
			plotData.BoundsChanged += new EventHandler(plotData_BoundsChanged);
			// ResizePlots returns at once inside a batch, so AddRange gets a single layout from
			// EndInit.
			SetDataBounds();
			ResizePlots();
		}

		/// <summary>
		/// Adds a new Plot for each element in plotDatas to the plotArea.
		/// </summary>
		/// <param name="plotDatas">The data to add.</param>
		public void AddRange(params PlotData[] plotDatas)
		{
			// An empty array is rejected with the same exception as null; each item is then
			// checked by Add.
			if (plotDatas == null || plotDatas.GetLength(0) == 0)
				throw new ArgumentNullException("plotDatas",
					"PlotData array cannot be null or empty.");

			// Only a batch opened here is closed here, so a caller's own BeginInit stays in force.
			bool wasInitializing = initializing;

			if (!wasInitializing) BeginInit();
			foreach (PlotData thisPlotData in plotDatas)
				Add(thisPlotData);
			if (!wasInitializing) EndInit();
		}

		/// <summary>
		/// Removes the Plot corresponding to plotData.
		/// </summary>
		/// <param name="plotData">The PlotData whose plot you want removed.</param>
		public void Remove(PlotData plotData)
		{
			// Finds the first plot showing plotData; when none does, nothing is removed but the
			// indexes are still renumbered below.
			foreach (Plot plot in plots)
			{
				if (plot.PlotData == plotData)
				{
				    if (plot is Plot1D)
				    {
					Plot1D plot1D = plot as Plot1D;
					// When the removed plot owned an axis, that axis is disposed. In shared mode a
					// fresh axis goes to the next 1D plot in list order, so the shared axis
					// survives.
					if (plot1D.Axis != null)
					{
						plotAxes.Remove(plot1D.Axis);
						Controls.Remove(plot1D.Axis);
						plot1D.Axis.Dispose();
						if (!axisPerPlot)
						{
							foreach (Plot p in plots)
							{
								if (p is Plot1D && p != plot)
								{
									AddAxis((Plot1D)p);
									break;
								}
							}
						}
					}
				    }

					// A selection pointing into the removed data is dropped, found through its
					// PlotLine's PlotData.
					if (leftSelected != null && leftSelected.PlotPoint.PlotLine.PlotData == plotData)
						leftSelected = null;
					if (rightSelected != null && rightSelected.PlotPoint.PlotLine.PlotData == plotData)
						rightSelected = null;

					plots.Remove(plot);
					Controls.Remove(plot);
					// Disposed, so no paint queued for the plot reaches it without its PlotArea.
					plot.Dispose();
					// A new delegate for the same target and method compares equal, so this
					// detaches the handler added in Add.
					plotData.BoundsChanged -= new EventHandler(plotData_BoundsChanged);
					SetDataBounds();
					// Inside a batch the event and layout are left to the caller and EndInit.
					if (!initializing)
					{
						OnSelectionSet();
						ResizePlots();
					}
					// The break is needed because plots was modified inside this foreach;
					// continuing the enumeration would throw.
					break;
				}
			}
			// Brings each Index back in line with its position after the removal.
			for (int index = 0; index < plots.Count; index++)
				plots[index].Index = index;
		}

		private void AddAxis(Plot1D plot)
		{
			// Links the plot and its axis both ways and adds the axis as a child control; the
			// caller keeps track of whether one is allowed.
			PlotAxis axis = new PlotAxis(plot);
			plot.Axis = axis;
			plotAxes.Add(axis);
			Controls.Add(axis);
		}


		/// <summary>
		/// Removes all plots.
		/// </summary>
		public void Clear()
		{
			// Copies of both lists are taken so the fields can be emptied before the children are
			// removed and disposed; each plot's data also loses its BoundsChanged handler.
			BeginInit();
			List<PlotAxis> oldPlotAxes = new List<PlotAxis>(plotAxes);
			plotAxes.Clear();
			foreach (PlotAxis axis in oldPlotAxes)
			{
				Controls.Remove(axis);
				axis.Dispose();
			}

			List<Plot> oldPlots = new List<Plot>(plots);
			plots.Clear();
			foreach (Plot plot in oldPlots)
			{
				Controls.Remove(plot);
				plot.Dispose();
				plot.PlotData.BoundsChanged -= new EventHandler(plotData_BoundsChanged);
			}
			currentlyDragging = Dragging.None;
			leftSelected = null;
			rightSelected = null;
			// EndInit clears initializing, so the SelectionSet event and Refresh below run; its
			// own ResizePlots returns at once because plots is empty.
			EndInit();
			SetDataBounds();
			if (!initializing)
			{
				OnSelectionSet();
				Refresh();
			}
		}

		private void SetDataBounds()
		{
			// Starts from inverted extremes so the first 1D plot replaces every limit; with no 1D
			// plots they stay inverted. Double.MinValue is the most negative double, so it works
			// as a lower start for maxima.
			dataBounds = new PlotBounds(Int32.MaxValue, Int32.MinValue,
				Double.MaxValue, Double.MinValue,
				Double.MaxValue, Double.MinValue);
			PlotBounds data;

			foreach (Plot plot in plots)
			{
				if (plot  is Plot1D)
				{
					data = plot.PlotData.DataBounds;
					if (isLogarithmic)
						data = plot.FixLogarithmic(data, showZeroLine);
					if (data.TMin < dataBounds.TMin)
						dataBounds.TMin = data.TMin;
					if (data.TMax > dataBounds.TMax)
						dataBounds.TMax = data.TMax;
					if (data.XMin < dataBounds.XMin)
						dataBounds.XMin = data.XMin;
					if (data.XMax > dataBounds.XMax)
						dataBounds.XMax = data.XMax;
					if (data.YMin < dataBounds.YMin)
						dataBounds.YMin = data.YMin;
					if (data.YMax > dataBounds.YMax)
						dataBounds.YMax = data.YMax;
				}
			}

			PlotBounds plotBounds;
            double xFactor, yFactor;

			// Second pass, shared axis only: each 1D plot keeps its own T and Y range but takes
			// the merged X range as its default view. 2D plots are left alone.
			if (!axisPerPlot)
			{
				foreach (Plot plot in plots)
				{
					if (plot is Plot1D)
					{
						plotBounds = plot.PlotData.DataBounds;
						if (isLogarithmic)
							plotBounds = plot.FixLogarithmic(plotBounds, showZeroLine);
						if (plot.ViewBoundsSet)
						{
							// A plot that has a view set (for example after a zoom) has the view
							// rescaled by new data size over old default size, and the result is
							// clamped. Example: old default width 10, new width 20, so xFactor = 2
							// and a view of 2..4 becomes 4..8, clamped to the merged X range. This
							// must run before DefaultViewBounds is replaced, as the ratio needs
							// the old default.
							xFactor = plotBounds.Width/plot.DefaultViewBounds.Width;
							yFactor = plotBounds.Height/plot.DefaultViewBounds.Height;
							plot.ViewBounds = new PlotBounds(
								plot.ViewBounds.TMin, plot.ViewBounds.TMax,
								Math.Max(plot.ViewBounds.XMin*xFactor, dataBounds.XMin),
								Math.Min(plot.ViewBounds.XMax*xFactor, dataBounds.XMax),
								Math.Max(plot.ViewBounds.YMin*yFactor, plotBounds.YMin),
								Math.Min(plot.ViewBounds.YMax*yFactor, plotBounds.YMax));
						}
						plot.DefaultViewBounds = new PlotBounds(plotBounds.TMin,
							plotBounds.TMax, dataBounds.XMin, dataBounds.XMax,
							plotBounds.YMin, plotBounds.YMax);
					}
				}
			}
		}

		private void FixSelection(ref GraphSelection selection)
		{
			if (selection == null) return;
			// Clamps the selected value into the current view (Y only for 2D plots), converts it
			// back to pixels, and finds the nearest point on the same line, honouring
			// SnapToPoints; the ref is replaced with the new selection.
			double x = selection.PlotPoint.X, y = selection.PlotPoint.Y;
			if (selection.PlotPoint.X < selection.Plot.ViewBounds.XMin)
				x = selection.Plot.ViewBounds.XMin;
			else if (selection.PlotPoint.X > selection.Plot.ViewBounds.XMax)
				x = selection.Plot.ViewBounds.XMax;
			if (selection.Plot.PlotData.TwoDimensional)
			{
				if (selection.PlotPoint.Y < selection.Plot.ViewBounds.YMin)
					y = selection.Plot.ViewBounds.YMin;
				else if (selection.PlotPoint.Y > selection.Plot.ViewBounds.YMax)
					y = selection.Plot.ViewBounds.YMax;
			}
            Plot.ClosestPlotPointReturnVal result = selection.Plot.GetClosestPlotPointOnLine(
				selection.Plot.PlotPointToPoint(
					new PlotPoint(0, x, y, selection.PlotPoint.PlotLine)),
				selection.PlotPoint.PlotLine, snapToPoints);
			selection = 
				new GraphSelection(Point.Round(result.Point), result.PlotPoint, selection.Plot);
		}

		internal void ResizePlots()
		{
			// Nothing is laid out while empty, batching or hidden.
			if (plots.Count == 0 || initializing || !Visible) return;

			// Width is the client width minus padding, raised to the minimum. Height is the client
			// height minus padding and every visible axis, shared equally. Example: client height
			// 400 with padding 2 and 2 gives 396; one axis 30 high with vertical margin 6 leaves
			// 360; three visible plots give 120 each, less each plot's vertical margin.
			int left = Padding.Left, 
				thisPlotTop = Padding.Top, 
				plotWidth = ClientSize.Width - Padding.Horizontal,
				plotHeight = ClientSize.Height - Padding.Vertical,
				plotAxisHeights = 0, 
				plotsVisible = 0;

			if (plotWidth < minPlotSize.Width)
				plotWidth = minPlotSize.Width;

			foreach (PlotAxis axis in plotAxes)
			{
				if (axis.Visible)
					plotHeight -= axis.Height + axis.Margin.Vertical;
			}

			foreach (Plot plot in plots)
			{
				if (plot.Visible) plotsVisible += 1;
			}
			// With every plot hidden, only a repaint is needed.
			if (plotsVisible <= 0)
			{
				Refresh();
				return;
			}

			plotHeight /= plotsVisible;
			if (plotHeight < minPlotSize.Height)
				plotHeight = minPlotSize.Height;

			foreach (Plot plot in plots)
			{
				if (plot.Visible)
				{
					// Visible plots are stacked downward; in per-plot mode each axis sits directly
					// below its own plot, pushing the next plot down.
					plot.Left = left;
					plot.Top = thisPlotTop + plot.Margin.Top;
					plot.Width = plotWidth;
					plot.Height = plotHeight - plot.Margin.Vertical;
					thisPlotTop = plot.Bottom + plot.Margin.Bottom;
					if (axisPerPlot && (plot is Plot1D))
					{
						PlotAxis axis = ((Plot1D)plot).Axis;
						if (axis != null)
						{
							axis.Left = left;
							axis.Top = thisPlotTop + axis.Margin.Top;
							axis.Width = plotWidth;
							thisPlotTop = axis.Bottom + axis.Margin.Bottom;
						}
					}
				}
				else
				{
					// Hidden plots and their axes are parked at the top with minimum height, so
					// they take no space in the stack.
					plot.Left = left;
					plot.Top = this.Padding.Top;
					plot.Width = plotWidth;
					plot.Height = plot.MinimumSize.Height;
					if (axisPerPlot && (plot is Plot1D))
					{
						PlotAxis axis = ((Plot1D)plot).Axis;
						if (axis != null)
						{
							axis.Left = left;
							axis.Top = this.Padding.Top;
							axis.Width = plotWidth;
						}
					}
				}
			}
			// The shared axis goes below the last visible plot, or to the top when it is hidden.
			if (!axisPerPlot && plotAxes.Count > 0)
			{
				PlotAxis axis = plotAxes[0];
				axis.Left = left;
				if (axis.Visible)
					axis.Top = thisPlotTop + axis.Margin.Top;
				else
					axis.Top = this.Padding.Top;
				axis.Width = plotWidth;
			}
			// Marks every plot and axis for redrawing after the move.
			Refresh();
		}

		#endregion
		#endregion
		#region Custom override handling
		// need to be able to invoke these protected members from the custom Plot and
		// PlotAxis classes
		
		internal void callKeyDown(KeyEventArgs e) { OnKeyDown(e); }
		internal void callKeyUp(KeyEventArgs e) { OnKeyUp(e); }
		internal void callMouseEnter(EventArgs e) { OnMouseEnter(e); }
		internal void callMouseLeave(EventArgs e) { OnMouseLeave(e); }
		internal void callMouseDown(MouseEventArgs e) { OnMouseDown(e); }
		internal void callMouseMove(MouseEventArgs e) { OnMouseMove(e); }
		internal void callMouseHover(EventArgs e) { OnMouseHover(e); }
		internal void callMouseUp(MouseEventArgs e) { OnMouseUp(e); }

		#endregion
		#region Selection

		/// <summary>
		/// e.Location must be in this control's client coordinates. Disabled and invisible children
		/// are skipped, and null comes back when the pointer is over an axis or empty space.
		/// </summary>
		private Plot GetPlotFromMouseEventArgs(MouseEventArgs e)
		{
			return (GetChildAtPoint(e.Location,
				GetChildAtPointSkip.Disabled | GetChildAtPointSkip.Invisible)
				as Plot);
		}

		/// <summary>
		/// Dispatches on the drag kind. In zoom mode the first call sets the left corner once and
		/// every call moves the right corner. Example: press at x = 50 sets both corners there, and
		/// moving to x = 90 updates only the right one.
		/// </summary>
		private void HandleSelection(MouseEventArgs e, Plot plot)
		{
			if (plot == null) return;

			if (currentlyDragging == Dragging.Left)
				HandleSelection(e, plot, ref leftSelected);
			else if (currentlyDragging == Dragging.Right)
				HandleSelection(e, plot, ref rightSelected);
			else if (currentlyDragging == Dragging.Zoom)
			{
				if (leftSelected == null)
					HandleSelection(e, plot, ref leftSelected);
				HandleSelection(e, plot, ref rightSelected);
			}
		}

		/// <summary>
		/// Converts the pointer to the plot's coordinates and clamps it into RectPlot, then finds
		/// the nearest point, limited to the drag's line once one is chosen. It replaces the
		/// selection and invalidates thin strips at the new and old positions, raises SelectionSet
		/// and paints at once.
		/// </summary>
		private void HandleSelection(MouseEventArgs e, Plot plot, ref GraphSelection selection)
		{
			int top = 0, bottom = 0;
			// The old selection is cloned before the ref is overwritten, so its strip can be
			// invalidated afterwards.
			GraphSelection oldSelection = (selection == null ? null : selection.Clone());
			e = new MouseEventArgs(e.Button, e.Clicks, e.X - plot.Left, e.Y - plot.Top, e.Delta);
			Rectangle rectPlot = plot.RectPlot;
			Point mouseLoc = e.Location;

			// Keeps the marker inside the drawing rectangle. Example: RectPlot Left 10, Right 400
			// and pointer X −5 gives X = 10. Y is clamped only for 2D plots, where the marker
			// moves vertically.
			if (mouseLoc.X < rectPlot.Left)
				mouseLoc.X = rectPlot.Left;
			else if (mouseLoc.X > rectPlot.Right)
				mouseLoc.X = rectPlot.Right;
			if (plot is Plot2D)
			{
				if (mouseLoc.Y < rectPlot.Top)
					mouseLoc.Y = rectPlot.Top;
				else if (mouseLoc.Y > rectPlot.Bottom)
					mouseLoc.Y = rectPlot.Bottom;
			}

			// With a shared axis the selection line spans the visible 1D plots, so the redraw
			// strip must cover all of them.
			if (!axisPerPlot)
			{
				// In shared mode the strip spans from the highest visible 1D plot's top to the
				// lowest one's bottom, in this control's coordinates.
				top = int.MaxValue;
				bottom = int.MinValue;
				foreach (Plot thisPlot in plots)
				{
					if (thisPlot.Visible && thisPlot is Plot1D)
					{
						top = Math.Min(top, thisPlot.RectPlot.Top + thisPlot.Top);
						bottom = Math.Max(bottom, thisPlot.RectPlot.Bottom + thisPlot.Top);
					}
				}
			}
			// A 2D selection takes its own plot's extent below; an old 1D line still spans these.
			int sharedTop = top, sharedBottom = bottom;

			try
			{
				// Any exception from the lookup or the invalidation is caught by the empty catch
				// below, leaving the selection as it was.
				Plot.ClosestPlotPointReturnVal closestPlotPoint =
					(plotSelection == null ? plot.GetClosestPlotPoint(mouseLoc, snapToPoints) :
					plot.GetClosestPlotPointOnLine(mouseLoc,
						plotSelection.PlotPoint.PlotLine, snapToPoints));
				// A per-plot axis or a 2D plot limits the line to its own plot's height.
				if (axisPerPlot || plot is Plot2D)
				{
					top = plot.RectPlot.Top + plot.Top;
					bottom = plot.RectPlot.Bottom + plot.Top;
				}


				// An infinite distance means no point was found, so the old selection stays.
				if (!double.IsInfinity(closestPlotPoint.Distance))
				{
					selection = new GraphSelection(Point.Round(closestPlotPoint.Point),
						closestPlotPoint.PlotPoint, plot);
					plotSelection = selection;
					// A strip 7 px wide centred on the line (X − 3 to X + 3) is repainted, plus a
					// horizontal strip 7 px tall across a 2D plot.
					Invalidate(new Rectangle(selection.Point.X - 3 + plot.Left,
						top - 2, 7,
						bottom + 2),
						true);
					if (plot is Plot2D)
						Invalidate(new Rectangle(rectPlot.Left + plot.Left,
							selection.Point.Y - 3 + plot.Top,
							rectPlot.Width + 2,
							7),
							true);
				}
			}
			catch { }

			if (oldSelection != null)
			{
				// The shared extent is restored, because the lines above may have narrowed top and
				// bottom to the new plot.
				top = sharedTop;
				bottom = sharedBottom;
				if (axisPerPlot || oldSelection.Plot is Plot2D)
				{
					top = oldSelection.Plot.RectPlot.Top + oldSelection.Plot.Top;
					bottom = oldSelection.Plot.RectPlot.Bottom + oldSelection.Plot.Top;
				}
				Invalidate(new Rectangle(oldSelection.Point.X - 3 + oldSelection.Plot.Left, 
					top - 2, 7, 
					bottom + 2),
					true);
				if (oldSelection.Plot is Plot2D)
					Invalidate(new Rectangle(oldSelection.Plot.RectPlot.Left + oldSelection.Plot.Left,
						oldSelection.Point.Y - 3 + oldSelection.Plot.Top,
						oldSelection.Plot.RectPlot.Width + 2,
						7),
						true);

				// While zooming, the rectangle's edges are repainted too: all four sides on a 2D
				// plot, and on a 1D plot a 5 px strip at the top and one ending at bottom, running
				// from the leftmost to the rightmost X.
				if (currentlyDragging == Dragging.Zoom && leftSelected != null && rightSelected != null)
				{
					if (oldSelection.Plot is Plot2D)
					{
						Invalidate(new Rectangle(leftSelected.Point.X - 3 + leftSelected.Plot.Left,
							rectPlot.Top + plot.Top, 7, rectPlot.Height + 1), true);
						Invalidate(new Rectangle(rightSelected.Point.X - 3 + rightSelected.Plot.Left,
							rectPlot.Top + plot.Top, 7, rectPlot.Height + 1), true);
						Invalidate(new Rectangle(rectPlot.Left + plot.Left,
							leftSelected.Point.Y - 3 + plot.Top,
							rectPlot.Width + 1, 7), true);
						Invalidate(new Rectangle(rectPlot.Left + plot.Left,
							rightSelected.Point.Y - 3 + plot.Top,
							rectPlot.Width + 1, 7), true);
					}
					else
					{
						int left = Math.Min(oldSelection.Point.X, Math.Min(leftSelected.Point.X + leftSelected.Plot.Left, rightSelected.Point.X + rightSelected.Plot.Left)),
							right = Math.Max(oldSelection.Point.X, Math.Max(leftSelected.Point.X + leftSelected.Plot.Left, rightSelected.Point.X + rightSelected.Plot.Left));
						Invalidate(new Rectangle(left - 2, 0, right - left + 5, 5), true);
						Invalidate(new Rectangle(left - 2, bottom - 4, right - left + 5, 5), true);
					}
				}
			}
			// Raised on every call even when nothing moved; Update paints the invalidated strips
			// before returning.
			OnSelectionSet();
			Update();
		}

		/// <summary>
		/// Invalidates each existing selection's line (plus the crosshair on 2D plots) before
		/// clearing both, so the old lines get erased. In shared mode the strip runs from the first
		/// plot's top to the last plot's bottom.
		/// </summary>
		private void Deselect()
		{
			if (plots.Count <= 0) return;

			int top = 0;
			int bottom = 0;

			if (!axisPerPlot)
			{
				top = plots[0].RectPlot.Top + plots[0].Top;
				bottom = plots[plots.Count - 1].RectPlot.Bottom + plots[plots.Count - 1].Top;
			}
			if (leftSelected != null)
			{
				if (axisPerPlot || leftSelected.Plot is Plot2D)
				{
					top = leftSelected.Plot.RectPlot.Top + leftSelected.Plot.Top;
					bottom = leftSelected.Plot.RectPlot.Bottom + leftSelected.Plot.Top;
				}
				Invalidate(new Rectangle(leftSelected.Point.X - 3 + leftSelected.Plot.Left, top - 2, 7, bottom + 2), true);
				if (leftSelected.Plot is Plot2D)
				{
					Rectangle rect = leftSelected.Plot.RectPlot;
					Invalidate(new Rectangle(rect.Left + leftSelected.Plot.Left, 
						leftSelected.Point.Y - 3 + leftSelected.Plot.Top, rect.Width, 7), true);
				}
			}
			if (rightSelected != null)
			{
				if (axisPerPlot || rightSelected.Plot is Plot2D)
				{
					top = rightSelected.Plot.RectPlot.Top + rightSelected.Plot.Top;
					bottom = rightSelected.Plot.RectPlot.Bottom + rightSelected.Plot.Top;
				}
				Invalidate(new Rectangle(rightSelected.Point.X - 3 + rightSelected.Plot.Left, top - 2, 7, bottom + 2), true);
				if (rightSelected.Plot is Plot2D)
				{
					Rectangle rect = rightSelected.Plot.RectPlot;
					Invalidate(new Rectangle(rect.Left + rightSelected.Plot.Left, 
						rightSelected.Point.Y - 3 + rightSelected.Plot.Top, rect.Width, 7), true);
				}
			}
			leftSelected = null;
			rightSelected = null;
			OnSelectionSet();
		}

		private void DrawSelectionLines(Graphics g)
		{
			if (plots.Count <= 0) return;
			// Pens and brushes are created for each paint and disposed by the using blocks.
			using (Pen leftLinePen = new Pen(leftLineColor))
			using (Pen rightLinePen = new Pen(rightLineColor))
			{
				using (Brush leftBrush = new SolidBrush(leftLineColor))
				using (Brush rightBrush = new SolidBrush(rightLineColor))
				{
					// Both X and Y positions are kept after the two markers are drawn, for the
					// zoom rectangle at the end.
					int x1 = 0, x2 = 0, y1 = 0, y2 = 0;
					// With a shared axis a 1D selection line spans the visible 1D plots.
					int top = int.MaxValue;
					int bottom = int.MinValue;
					foreach (Plot thisPlot in plots)
					{
						if (thisPlot.Visible && thisPlot is Plot1D)
						{
							top = Math.Min(top, GetTop(thisPlot));
							bottom = Math.Max(bottom, GetBottom(thisPlot));
						}
					}
					// A 2D left selection takes its own plot's extent; a 1D right line still
					// spans these.
					int sharedTop = top, sharedBottom = bottom;

					// The left line runs at the plot-relative X plus Plot.Left. In zoom mode a 2D
					// plot gets no vertical line, since the rectangle below replaces it. Outside
					// zoom mode a 2D plot also gets a horizontal crosshair, and a dot marks the
					// selected value's Y.
					if (leftSelected != null)
					{
						if (axisPerPlot || leftSelected.Plot is Plot2D)
						{
							top = GetTop(leftSelected.Plot);
							bottom = GetBottom(leftSelected.Plot);
						}
						x1 = leftSelected.Point.X + leftSelected.Plot.Left;
						if (!zoomModeOn || !(leftSelected.Plot is Plot2D))
							g.DrawLine(leftLinePen, x1, top, x1, bottom);
						if (leftSelected.Plot is Plot2D)
							y1 = leftSelected.Point.Y + leftSelected.Plot.Top;
						if (!zoomModeOn)
						{
							if (leftSelected.Plot is Plot2D)
							{
								Rectangle rect = leftSelected.Plot.RectPlot;
								g.DrawLine(leftLinePen, rect.Left + leftSelected.Plot.Left,
									y1, rect.Right + leftSelected.Plot.Left, y1);
							}
							// The dot's Y is the data value mapped through the plot's scaler, so
							// on a 1D plot it sits on the curve at the selected X.
							float leftDotY = leftSelected.Plot.PointScaler.PlotPointToPointF(
								leftSelected.PlotPoint).Y + leftSelected.Plot.Top;
							g.FillEllipse(leftBrush, x1 - 2, leftDotY - 2, 4, 4);
						}
					}
					if (rightSelected != null)
					{
						// Restores the shared extent, since the left branch may have narrowed it
						// to its own plot.
						top = sharedTop;
						bottom = sharedBottom;
						if (axisPerPlot || rightSelected.Plot is Plot2D)
						{
							top = GetTop(rightSelected.Plot);
							bottom = GetBottom(rightSelected.Plot);
						}
						x2 = rightSelected.Point.X + rightSelected.Plot.Left;
						if (!zoomModeOn || !(rightSelected.Plot is Plot2D))
							g.DrawLine(rightLinePen, x2, top, x2, bottom);
						if (rightSelected.Plot is Plot2D)
							y2 = rightSelected.Point.Y + rightSelected.Plot.Top;
						if (!zoomModeOn)
						{
							if (rightSelected.Plot is Plot2D)
							{
								Rectangle rect = rightSelected.Plot.RectPlot;
								g.DrawLine(rightLinePen, rect.Left + rightSelected.Plot.Left,
									y2, rect.Right + rightSelected.Plot.Left, y2);
							}
							float rightDotY = rightSelected.Plot.PointScaler.PlotPointToPointF(
								rightSelected.PlotPoint).Y + rightSelected.Plot.Top;
							g.FillEllipse(rightBrush, x2 - 2, rightDotY - 2, 4, 4);
						}
					}

					// The rectangle is drawn only with both corners on one plot. On 1D it joins x1
					// and x2 at the top and bottom left over from the right marker; on 2D it boxes
					// (x1, y1) to (x2, y2), with the left edges in the left colour and the right
					// edges in the right colour.
					if (zoomModeOn && leftSelected != null && rightSelected != null &&
					    leftSelected.Plot == rightSelected.Plot)
					{
						if (leftSelected.Plot is Plot1D)
						{
							g.DrawLine(leftLinePen, x1, top, x2, top);
							g.DrawLine(rightLinePen, x1, bottom, x2, bottom);
						}
						else
						{
							g.DrawLine(leftLinePen, x1, y1, x2, y1);
							g.DrawLine(leftLinePen, x1, y1, x1, y2);
							g.DrawLine(rightLinePen, x2, y2, x2, y1);
							g.DrawLine(rightLinePen, x2, y2, x1, y2);
						}
					}
				}
			}
		}

		private int GetTop(Plot plot)
		{
			// With the zero line shown and the data's maximum exactly on the baseline (0, or −180
			// for phase data), the top moves down by the padding plus one. Example: RectPlot.Top
			// 5, Plot.Top 100 and Padding.Top 3 give 105, or 109 when YMax is 0.
			int top = plot.RectPlot.Top + plot.Top;
			if (ShowZeroLine)
			{
				if (plot.PlotData.DataBounds.YMax ==
					(plot.PlotData.IsPhase ? -180 : 0))
					top += plot.Padding.Top + 1;
			}
			return top;
		}

		private int GetBottom(Plot plot)
		{
			// Mirrors GetTop: the bottom moves up when the data's minimum lies on the baseline and
			// the zero line is shown.
			int bottom = plot.RectPlot.Bottom + plot.Top;
			if (ShowZeroLine)
			{
				if (plot.PlotData.DataBounds.YMin ==
					(plot.PlotData.IsPhase ? -180 : 0))
					bottom -= plot.Padding.Bottom + 1;
			}
			return bottom;
		}

		private void SetCursor()
		{
			Cursor newCursor;
			if (zoomModeOn)
			{
				// In zoom mode Shift shows the zoom-out cursor, matching OnMouseUp, where Shift
				// zooms out.
				if ((Control.ModifierKeys & Keys.Shift) != 0)
					newCursor = cursorZoomOut;
				else
					newCursor = cursorZoomIn;
			}
			else
				newCursor = DefaultCursor;
			if (newCursor != lastCursor)
			{
				Cursor = lastCursor = newCursor;
                // Every child gets the same cursor, so it does not change as the pointer moves
                // between plots and axes.
                foreach (Control control in this.Controls)
                    control.Cursor = newCursor;
			}
		}

		#endregion

		#region Zoom In and Zoom Out

		/// <summary>
		/// Zooms in on plot, keeping the point at center at the same place.
		/// </summary>
		public void ZoomIn(Plot plot, Point center)
		{
			// Needs at least one line. The centre is moved into plot coordinates, and a box
			// 1/zoomFactor of RectPlot's size is built around it. Example: RectPlot 400 × 200 and
			// factor 5 give offsets 40 and 20, so a click at (200, 100) yields the box (160, 80)
			// to (240, 120).
			if (plot.PlotData.Count > 0)
			{
				center -= new Size(plot.Left, plot.Top);
				int widthOffset, heightOffset;
				widthOffset = (int)Math.Round(plot.RectPlot.Width/zoomFactor/2);
				heightOffset = (int)Math.Round(plot.RectPlot.Height/zoomFactor/2);
				Point topLeftPoint, botRightPoint;
				PointScaler scaler = plot.PointScaler;
				topLeftPoint = center - new Size(widthOffset, heightOffset);
				botRightPoint = center + new Size(widthOffset, heightOffset);
				PlotPoint selection1 = scaler.PointFToPlotPoint(topLeftPoint);
				// Both corners take the first line, so they pass the same-line check in the
				// private ZoomIn.
				selection1.PlotLine = plot.PlotData[0];
				PlotPoint selection2 = scaler.PointFToPlotPoint(botRightPoint);
				selection2.PlotLine = plot.PlotData[0];
				ZoomIn(new GraphSelection(topLeftPoint, selection1, plot),
					new GraphSelection(botRightPoint, selection2, plot));
			}
		}

		private void ZoomIn(GraphSelection leftBound, GraphSelection rightBound)
		{
			// Nothing happens for a missing corner, corners on different plots or lines, or a
			// zero-width X range.
			if (leftBound == null || rightBound == null ||
			     leftBound.Plot != rightBound.Plot ||
			     leftBound.PlotPoint.PlotLine != rightBound.PlotPoint.PlotLine ||
			     leftBound.PlotPoint.X == rightBound.PlotPoint.X)
				return;

			// The zoom's plot gives the range, but every visible plot takes it, along with hidden
			// 1D plots in shared mode.
			Plot plot = leftBound.Plot;
			// Other plots are hidden only when zooming from the full X range; a further zoom finds
			// them hidden already.
			if (plot.ViewBounds.XMin == plot.DefaultViewBounds.XMin &&
			    plot.ViewBounds.XMax == plot.DefaultViewBounds.XMax)
				HideOtherPlots(plot);

			// Corners may come in either order, so min and max are taken. 1D plots keep their Y
			// view and only 2D plots use the Y box.
			double xMin = Math.Min(leftBound.PlotPoint.X, rightBound.PlotPoint.X),
			       xMax = Math.Max(leftBound.PlotPoint.X, rightBound.PlotPoint.X),
				   yMin = Math.Min(leftBound.PlotPoint.Y, rightBound.PlotPoint.Y),
				   yMax = Math.Max(leftBound.PlotPoint.Y, rightBound.PlotPoint.Y);


			foreach (Plot thisPlot in plots)
			{
				// With a shared axis a 1D zoom reaches the hidden 1D plots too, as they share its
				// X range.
				if (!thisPlot.Visible && !(thisPlot is Plot1D && plot is Plot1D && !axisPerPlot)) continue;
				if (thisPlot is Plot1D)
				{
					thisPlot.ViewBounds =
						new PlotBounds(thisPlot.ViewBounds.TMin, thisPlot.ViewBounds.TMax,
						xMin, xMax, thisPlot.ViewBounds.YMin, thisPlot.ViewBounds.YMax);
				}
				else
				{
					thisPlot.ViewBounds =
						new PlotBounds(thisPlot.ViewBounds.TMin, thisPlot.ViewBounds.TMax,
						xMin, xMax, yMin, yMax);
				}
			}
			// The old markers are cleared because their pixel positions no longer fit the new
			// view.
			leftSelected = null;
			rightSelected = null;
			Refresh();
			OnSelectionSet();
		}

		private void HideOtherPlots(Plot thisPlot)
		{
			foreach (Plot plot in plots)
			{
				// Zooming a 1D plot hides every 2D plot, and in per-plot mode every other plot
				// too, while shared-axis 1D plots stay. Zooming a 2D plot hides every other plot.
				if ((thisPlot is Plot1D && 
					(plot is Plot2D || (axisPerPlot && plot != thisPlot))) ||
					(thisPlot is Plot2D && 
					(plot is Plot1D || plot != thisPlot)))
				{
					// Only the plots hidden here are recorded, so ShowAllPlots leaves the ones the
					// caller had hidden, and a plot an earlier zoom hid stays recorded.
					if (plot.Visible)
					{
						hiddenByZoom.Add(plot);
						plot.Visible = false;
					}
				}
			}
		}

		private void ShowAllPlots()
		{
			// Only plots recorded by HideOtherPlots become visible again.
			foreach (Plot thisPlot in hiddenByZoom)
				thisPlot.Visible = true;
			hiddenByZoom.Clear();
		}

		/// <summary>
		/// Zooms out completely to default bounds.
		/// </summary>
		public void ZoomOut()
		{
			// Same as ZoomOut(true): every plot returns to its default view.
			ZoomOut(true);
		}

        /// <summary>
        /// Zooms out, either completely to default bounds or by the zoom factor.
        /// </summary>
        public void ZoomOut(bool allTheWay)
        {
            // The infinite values mean the range is not worked out yet; the first plot that needs
            // it computes X and Y, and later plots reuse them. OrderBy sorts false before true, so
            // visible plots come first, and it is stable, keeping list order within each group.
            double xMin = Double.NegativeInfinity;
			double xMax = Double.PositiveInfinity;
			double yMin = Double.NegativeInfinity;
			double yMax = Double.PositiveInfinity;
			PlotBounds viewBounds = new PlotBounds();
			int halfWidth, halfHeight;
			Rectangle rect;
			Point rectCenter;
            PointScaler ps;
			Point tlPt, brPt;
			PlotPoint tl, br;

			// The visible plots come first, so the range is worked out from one of them; with a
			// shared axis the hidden 1D plots then take it too.
			foreach (Plot plot in plots.OrderBy(p => !p.Visible))
			{
				// Hidden plots are skipped except 1D plots on a shared axis.
				if (!plot.Visible && !(plot is Plot1D && !axisPerPlot)) continue;
				if (allTheWay)
				{
					plot.ViewBounds = plot.DefaultViewBounds;
				}
				else
				{
					viewBounds = plot.DefaultViewBounds;
					// A plot already at its default view is skipped, so it never sets the range.
					if (plot.ViewBounds.XMin == viewBounds.XMin &&
				 	    plot.ViewBounds.XMax == viewBounds.XMax &&
						plot.ViewBounds.YMin == viewBounds.YMin &&
						plot.ViewBounds.YMax == viewBounds.YMax)
						continue;

					if (Double.IsInfinity(xMax))
					{
						// The box grows by the factor around RectPlot's centre, is converted to
						// data values and clamped to the defaults. Example: RectPlot 400 wide and
						// factor 5 give halfWidth 1000, a 2000 px span, five times the current X
						// span before clamping.
						halfWidth = (int)Math.Round(plot.RectPlot.Width*zoomFactor/2);
						halfHeight = (int)Math.Round(plot.RectPlot.Height*zoomFactor/2);
						rect = plot.RectPlot;
						rectCenter = rect.Location +
							new Size(rect.Width/2, rect.Height/2);
						ps = plot.PointScaler;
					
						tlPt = rectCenter - new Size(halfWidth, halfHeight);
						brPt = rectCenter + new Size(halfWidth, halfHeight);

						tl = ps.PointFToPlotPoint(tlPt);
						br = ps.PointFToPlotPoint(brPt);

						xMin = Math.Max(Math.Min(tl.X, br.X), viewBounds.XMin);
						xMax = Math.Min(Math.Max(tl.X, br.X), viewBounds.XMax);
						yMin = Math.Max(Math.Min(tl.Y, br.Y), viewBounds.YMin);
						yMax = Math.Min(Math.Max(tl.Y, br.Y), viewBounds.YMax);
					}

					if (plot is Plot1D)
					{
						plot.ViewBounds =
							new PlotBounds(plot.ViewBounds.TMin, plot.ViewBounds.TMax,
							xMin, xMax, plot.ViewBounds.YMin, plot.ViewBounds.YMax);
					}
					else
					{
						plot.ViewBounds =
							new PlotBounds(plot.ViewBounds.TMin, plot.ViewBounds.TMax,
							xMin, xMax, yMin, yMax);
					}
				}
			}

			// A zoom hides the other plots when it starts from the full X range, so they come back
			// once the X range is at the defaults again. viewBounds holds the defaults of the last
			// plot examined, whose X range the 1D plots share; Y is left out, as the Y
			// range of a 1D plot follows its data.
			if (allTheWay || (xMin == viewBounds.XMin && xMax == viewBounds.XMax))
				ShowAllPlots();
			// The markers are cleared because the view changed under them.
			leftSelected = null;
			rightSelected = null;
			Refresh();
			OnSelectionSet();

		}

		#endregion

		#region Print
		/// <summary>
		/// Brings up a PrintDocument dialog; called by the owner control.
		/// </summary>
		public void Print()
		{
			// Resetting the counter makes pagination start at the first plot.
			// StandardPrintController prints without a progress dialog, OriginAtMargins puts the
			// drawing origin at the page margin, and Show opens the preview without blocking. The
			// icon is taken from ParentForm.
			iLastPrinted = -1;
			PrintDocument newDoc = new PrintDocument();
			newDoc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
			newDoc.PrintController = new StandardPrintController();
			newDoc.OriginAtMargins = true;
			PrintPreviewDialog dlg = new PrintPreviewDialog();
			dlg.ClientSize = new Size(700, 500);
			dlg.Icon = this.ParentForm.Icon;
			dlg.Document = newDoc;
			dlg.Show();
		}

		private void doc_PrintPage(object sender, PrintPageEventArgs ev)
		{
			// Room for the shared axis is kept at the foot of each page. Example: page height
			// 1000, margin 20, plot 250 and axis 40 + 20: plots start at y = 20, 290 and 560 (each
			// end 20 + 250 + 20 + 60 = 350 < 1000), and the fourth, at 830, needs 1160, so it goes
			// to the next page.
			int y = plotPrintMargin;
			int axisHeight = 0;
			if (plotAxes.Count > 0) axisHeight = plotAxes[0].Height + plotPrintMargin;

			while (iLastPrinted < plots.Count - 1)
			{
				// Hidden plots are skipped without using space.
				if (plots[iLastPrinted + 1].Visible)
				{
					if (y + plotPrintHeight + plotPrintMargin + axisHeight >= ev.MarginBounds.Height)
					{
						ev.HasMorePages = true;
						break;
					}
					else
					{
						iLastPrinted += 1;
						plots[iLastPrinted].Print(ev, y);
						y += plotPrintHeight + plotPrintMargin;
						if (axisPerPlot)
						{
							Plot1D plot = plots[iLastPrinted] as Plot1D;
							if (plot != null && plot.Axis != null)
							{
								plot.Axis.Print(ev, y);
								y += plot.Axis.Height + plotPrintMargin;
							}
						}
					}
				}
				else
					iLastPrinted += 1;
			}
			// After the last plot the counter resets, so rendering the document again starts over.
			if (iLastPrinted >= plots.Count - 1)
			{
				iLastPrinted = -1;
			}
			// The shared axis is printed below the plots on every page.
			if (!axisPerPlot && plotAxes.Count > 0)
			{
				plotAxes[0].Print(ev, y);
			}
		}
		#endregion
		#region Draw

		/// <summary>
		/// Draws the plot area on the graphics object.
		/// </summary>
		/// <param name="g">The Graphics object on which the plot area should be drawn.</param>
		/// <param name="bounds">The area of the Graphics object in which the plot area should be drawn.</param>
		public void Draw(Graphics g, Rectangle bounds)
		{
			// Inflate with negative values shrinks each side by the full horizontal or vertical
			// padding. Example: padding 2 on each side gives Horizontal 4, so the width shrinks by
			// 8.
			bounds.Inflate(-Padding.Horizontal, -Padding.Vertical);
			int availableHeight = bounds.Height;
			int plotsVisible = 0;
			foreach (PlotAxis axis in plotAxes)
			{
				if (axis.Visible)
					availableHeight -= axis.Height + plotPrintMargin;
			}

			foreach (Plot plot in plots)
			{
				if (plot.Visible) plotsVisible += 1;
			}
			if (plotsVisible <= 0) return;

			// Height is split like ResizePlots, except the print margin serves as the gap and as
			// the space around each axis; nothing is drawn when no plot is visible or a plot would
			// fall below the minimum size.
			availableHeight /= plotsVisible;
			availableHeight -= plotPrintMargin;

			if (bounds.Width < minPlotSize.Width ||
				availableHeight < minPlotSize.Height) return;

			int y = plotPrintMargin + bounds.Top;

			for (int i = 0; i < plots.Count; i++)
			{
				if (!plots[i].Visible) continue;

				// Each plot is moved right by PlotLeftMargin to leave room for its y labels; a 2D
				// plot also gives up its BottomMargin.
				Rectangle currBounds = 
					new Rectangle(bounds.Left + PlotLeftMargin, y,
						bounds.Width - PlotLeftMargin, availableHeight);
				if (plots[i] is Plot2D)
					currBounds.Height -= ((Plot2D)plots[i]).BottomMargin;
				plots[i].Draw(g, currBounds, currBounds);
				
				y += availableHeight + plotPrintMargin;
				// In per-plot mode each axis is drawn right below its plot; otherwise the one
				// shared axis follows the last plot.
				if (axisPerPlot)
				{
					Plot1D plot = plots[i] as Plot1D;
					if (plot != null && plot.Axis != null)
					{
						currBounds = 
							new Rectangle(bounds.Left + PlotLeftMargin, y, 
								bounds.Width - PlotLeftMargin, plot.Axis.Height);
						plot.Axis.Draw(g, currBounds);
						y += plot.Axis.Height + plotPrintMargin;
					}
				}
			}
			if (!axisPerPlot && plotAxes.Count > 0)
			{
				Rectangle currBounds =
					new Rectangle(bounds.Left + PlotLeftMargin, y,
						bounds.Width - PlotLeftMargin, plotAxes[0].Height);
				plotAxes[0].Draw(g, currBounds);
			}
		}

		#endregion

		/// <summary>
		/// Fore forces the plots to be redrawn at the next Refresh.
		/// </summary>
		public override void Refresh()
		{
		    // The Redraw flags are set first, then the base Refresh invalidates this control and
		    // its children and paints them at once.
		    foreach (Plot plot in plots)
		        plot.Redraw = true;
		    foreach (PlotAxis plotAxis in plotAxes)
		        plotAxis.Redraw = true;
		    base.Refresh();
		}


		public Cursor LoadCursor(int id)
		{
		    System.Reflection.Module[] modules =
		        System.Reflection.Assembly.GetExecutingAssembly().GetModules();
		    // The instance handle of this assembly's first module identifies where the resource is
		    // looked up.
		    IntPtr hInstance = Marshal.GetHINSTANCE(modules[0]);

		    IntPtr handle = IntPtr.Zero;
		    try
		    {
		        // A width and height of 0 with no flags ask for the resource's own size.
		        // DllNotFoundException and EntryPointNotFoundException both derive from
		        // TypeLoadException, so a platform without this function falls through to
		        // DefaultCursor.
		        handle = LoadImage(hInstance, new IntPtr(id), IMAGE_CURSOR, 0, 0, 0);
		    }
		    catch (TypeLoadException)
		    {
		        // Mono has no user32 LoadImage; DefaultCursor is used then.
		    }
		    if (handle != IntPtr.Zero)
		        return new Cursor(handle);
		    return DefaultCursor;
		}

		#region Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			// Disposes the components container when one exists; the base call then disposes the
			// child controls, plots and axes included.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sets the fixed appearance: a white background, a 3D border, scrolling, double buffering
		/// against flicker and a 2 px padding, which ResizePlots and Draw subtract from the space
		/// they lay out.
		/// </summary>
		private void InitializeComponent()
		{
	    	this.SuspendLayout();
	    	// 
        	// PlotArea
        	// 
        	this.AccessibleDescription = "Collection of plots of data";
        	this.AccessibleName = "PlotArea";
        	this.AccessibleRole = System.Windows.Forms.AccessibleRole.Graphic;
        	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.AutoScroll = true;
        	this.BackColor = System.Drawing.Color.White;
        	this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        	this.DoubleBuffered = true;
        	this.MinimumSize = new System.Drawing.Size(100, 20);
        	this.Name = "PlotArea";
        	this.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
        	this.Size = new System.Drawing.Size(400, 150);
	    	this.ResumeLayout(false);
		}
		#endregion
	}
}
