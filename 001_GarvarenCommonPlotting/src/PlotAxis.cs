namespace Garvaren.Common.Plotting {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// This is the X (and potentially) Y axis.
    /// </summary>
    public class PlotAxis : UserControl {
        /// <summary>
        /// The required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Whether the viewing boundaries were explicitly set
        /// </summary>
        private bool viewBoundsSet = false;

        /// <summary>
        /// Internal reference to the main Plot window
        /// </summary>
        private Plot plot;

        /// <summary>
        /// Used for drawing caching
        /// </summary>
        private Bitmap graphCache;

        /// <summary>
        /// The default viewing boundaries
        /// </summary>
        protected PlotBounds defaultViewBounds;

        /// <summary>
        /// Viewing bounds
        /// </summary>
        protected PlotBounds viewBounds;

        /// <summary>
        /// List of axis values
        /// </summary>
        private List<double> axisVals;

        /// <summary>
        /// Whether we should redraw the graphic
        /// </summary>
        private bool redraw = false;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            if (disposing && graphCache != null) {
                graphCache.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // PlotAxis
            // 
            this.AccessibleDescription = "x-axis for multiple plots";
            this.AccessibleName = "Plot Axis";
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Graphic;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.MinimumSize = new System.Drawing.Size(425, 40);
            this.Name = "PlotAxis";
            this.Padding = new System.Windows.Forms.Padding(2, 2, 4, 2);
            this.Size = new System.Drawing.Size(425, 40);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Whether to display this axis in the graph or not
        /// </summary>
        private bool visible = true;

        /// <summary>
        /// Construct the PlotAxis component
        /// </summary>
        /// <param name="plot">Main plot object</param>
        internal PlotAxis(Plot plot) {
            this.InitializeComponent();
            this.plot = plot;
            this.DefaultViewBounds = plot.DefaultViewBounds;
        }

        /// <summary>
        /// Override the Parent getter
        /// </summary>
        public new PlotArea Parent {
            // This returns null when the container is not a PlotArea. The key handlers check for
            // that.
            get { return base.Parent as PlotArea; }
        }

        /// <summary>
        /// Get the height of the axis in a print situation
        /// </summary>
        internal int PrintHeight {
            get { return this.Height; }
        }

        /// <summary>
        /// Retrieve this axis' viewing boundaries
        /// </summary>
        public PlotBounds DefaultViewBounds {
            get { return this.defaultViewBounds; }
            internal set {
                this.defaultViewBounds = value;
                // Once ViewBounds has been assigned, later default changes no longer move the
                // view.
                if (!viewBoundsSet) {
                    this.viewBounds = this.defaultViewBounds;
                }
            }
        }

        /// <summary>
        /// Retrieve the axis viewing bounds
        /// </summary>
        public PlotBounds ViewBounds {
            get { return this.viewBounds; }
            internal set {
                this.viewBounds = value;
                // This flag is never cleared, so a later DefaultViewBounds assignment leaves the
                // explicit view in place.
                this.viewBoundsSet = true;
            }
        }

        /// <summary>
        /// Get or set axis values
        /// </summary>
        public List<double> AxisVals {
            get {
                // With no values assigned, ticks are recomputed from the current view on every
                // read. Assigning null returns to this mode.
                if (this.axisVals == null) {
                    return PointScaler.AxisVals(
                        this.viewBounds, this.Parent.Logarithmic
                    );
                } else {
                    return this.axisVals;
                }
            }
            set { this.axisVals = value; }
        }

        /// <summary>
        /// Get the inside plot area of the axis
        /// </summary>
        internal virtual Rectangle RectPlot {
            get {
                // The strip starts at the container's left plot margin so the ticks line up with
                // the plot above.
                var r = new Rectangle(
                    this.Parent.PlotLeftMargin,
                    this.Padding.Top,
                    this.ClientRectangle.Right - this.Padding.Right -
                    this.Parent.PlotLeftMargin,
                    this.ClientRectangle.Height - this.Padding.Vertical
                );

                // In orthogonal layout the width follows the main plot's rectangle instead of this
                // control's width.
                if (this.Parent.Orthogonal) {
                    r.Width = plot.RectPlot.Width;
                }

                return r;
            }
        }

        /// <summary>
        /// Get or set whether this axis is visible
        /// </summary>
        public bool Visible {
            get { return this.visible; }
            set {
                this.visible = value;
                // Set the base property too, so the stored flag and the control's real visibility
                // stay in step.
                base.Visible = value;
            }
        }

        /// <summary>
        /// Whether to redraw or use the cached copy
        /// </summary>
        internal bool Redraw {
            get { return this.redraw; }
            set { this.redraw = value; }
        }

        /// <summary>
        /// Override OnPaint
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            this.DoPaint(e);
        }

        /// <summary>
        /// Pass the events up to the PlotArea
        /// </summary>
        protected override void OnMouseEnter(EventArgs e) {
            base.OnMouseEnter(e);
            this.Parent.OnPlotAxisMouseEnter(e);
        }

        /// <summary>
        /// Pass the events up to the PlotArea
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e) {
            base.OnKeyDown(e);
            if (this.Parent != null) {
                this.Parent.callKeyDown(e);
            }
        }

        /// <summary>
        /// Pass the events up to the PlotArea
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e) {
            base.OnKeyUp(e);
            if (this.Parent != null) {
                this.Parent.callKeyUp(e);
            }
        }

        /// <summary>
        /// Print this part of the graph
        /// </summary>
        /// <param name="ev">PrintPageEventArgs object</param>
        /// <param name="printAt">Where to print at</param>
        internal void Print(System.Drawing.Printing.PrintPageEventArgs ev, int printAt) {
            // When printing, the width comes from the page margins and the strip is placed at
            // printAt with the control's own height.
            var r = new Rectangle(
                this.Parent.PlotLeftMargin,
                printAt,
                ev.MarginBounds.Width,
                this.Height
            );

            if (this.Parent.Orthogonal) {
                r.Width = this.Parent.PlotPrintHeight;
            }

            this.Draw(ev.Graphics, r);
        }

        /// <summary>
        /// Actually paint this component
        /// </summary>
        /// <param name="e">PaintEventArgs object</param>
        internal void DoPaint(PaintEventArgs e) {
            // Rebuild the cache when Redraw is set or nothing is cached yet. Redraw is not cleared
            // here, so every paint redraws for as long as it stays true.
            if (redraw || graphCache == null) {
                if (graphCache != null) {
                    // Release the old bitmap's GDI resources before replacing it.
                    graphCache.Dispose();
                }
                graphCache = new Bitmap(
                    this.ClientRectangle.Width, this.ClientRectangle.Height
                );
                using (var g = Graphics.FromImage(graphCache)) {
                    this.Draw(g, this.RectPlot);
                }
            }
            // The cache is the size of the client area, so the same clip rectangle serves as both
            // source and destination, copying only the invalidated region.
            e.Graphics.DrawImage(
                graphCache, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel
            );
        }

        /// <summary>
        /// Actually paint this component
        /// </summary>
        /// <param name="g">The Graphics object</param>
        /// <param name="rectPlot">Graphic rectange to plot to</param>
        public void Draw(Graphics g, Rectangle rectPlot) {
            float textTop = rectPlot.Top + 24;
            // cordinate scaler based on pixels in plot window
            var pointScaler = new PointScaler(
                rectPlot, this.viewBounds, this.Parent.Logarithmic
            );

            // draw axis if there is data
            if (plot.PlotData.DataBounds.TMax > 0) {
                // Nothing is drawn unless the data reaches past zero, so an empty plot leaves a
                // blank strip.
                using (Pen axisPen = new Pen(this.Parent.AxisColor, 1.0f))
                using (Brush axisBrush = new SolidBrush(this.Parent.AxisColor)) {
                    g.DrawLine(
                        axisPen, rectPlot.Left, rectPlot.Top, rectPlot.Right,
                        rectPlot.Top
                    );
		
                    // axis ticks and numbers change depending on 
                    // PointScaler AxisVals which gets its values from
                    // methods in XAxis or YAxis inheritance objects
                    foreach (double axisVal in AxisVals) {
                        PointF locAxisTick = 
                            pointScaler.PlotPointToPointF(new PlotPoint(0, axisVal, 0.0, null));
                        // The tick runs 4 px down from the axis line, and the labels start at +6,
                        // leaving a 2 px gap.
                        g.DrawLine(
                            axisPen, locAxisTick.X, rectPlot.Top, locAxisTick.X,
                            rectPlot.Top + 4
                        );
                        // Rounding to four places hides floating-point noise, so
                        // 0.30000000000000004 prints as "0.3". ToString uses the current culture.
                        string label = System.Math.Round(axisVal,4).ToString();
                        SizeF metrics = g.MeasureString(label, this.Font);
                        // The label is centred under its tick, but its left edge is capped so it
                        // ends at most 5 px past the right edge. For example, a tick at 405 with a
                        // 30 px label and Right at 410 gives min(390, 385) = 385.
                        g.DrawString(
                            label, this.Font, axisBrush, System.Math.Min(
                                locAxisTick.X - metrics.Width / 2.0f, rectPlot.Right
                                    - metrics.Width + 5f
                            ), rectPlot.Top + 6
                        );
                        // All labels share one font, so the last label's height places the caption
                        // 6 px below the numbers. With no values, the 24 px default stays.
                        textTop = rectPlot.Top + metrics.Height + 6.0f;
                    }

                    string axisLabel = plot.PlotData.XLabelText;
                    SizeF s = g.MeasureString(axisLabel, this.Font);
                    // Integer division halves the width, so an odd width shifts the caption left
                    // by half a pixel.
                    g.DrawString(
                        axisLabel, this.Font, axisBrush,
                        rectPlot.Left + rectPlot.Width / 2 - s.Width / 2.0f,
                        textTop
                    );
                }
            }
        }
    }
}
