/*
 * Holds a group of PlotLine objects that share one X axis, and keeps their combined data bounds.
 * The X axis is either passed in as an array or generated from sample positions scaled by the X
 * unit's conversion factor. The Add overloads all end in the twelve-argument Add, which builds a
 * line with this object as its owner and then recomputes the bounds. Add, Clear and Remove each
 * call SetDataBounds, which raises BoundsChanged. Changing XUnits regenerates the shared axis and
 * rescales or recalculates every line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Garvaren.Common.Plotting
{
	public class PlotData : IEnumerable<PlotLine>
	{
		/// <summary>
		/// Sample positions 0, 1, 2, … produced by SetXData; null until an axis has been generated,
		/// which XUnits uses to decide whether to rebuild it.
		/// </summary>
		private double[] xBaseData;
		/// <summary>
		/// Shared X values: either the scrubbed array given to the constructor, or each base
		/// position multiplied by the X unit's conversion factor.
		/// </summary>
		private double[] xData;
		private string xSignalName;
		private string xAxisName;
		private Unit xUnits;

		private bool twoDimensional;

		private bool isPhase;

		private List<double> xValueLines;
		private List<double> yValueLines;

        /// <summary>
        /// Lines in display order; Remove renumbers each line's Index so it matches its position
        /// here.
        /// </summary>
        private List<PlotLine> plotLines = new List<PlotLine>();

		/// <summary>
		/// Combined extents of all lines, replaced as a new object on every SetDataBounds call.
		/// </summary>
		private PlotBounds dataBounds;

		internal double[] XBaseData
		{
			get { return this.xBaseData; }
			set { this.xBaseData = value; }
		}
        public double[] XData
		{
			get { return this.xData; }
			internal set { this.xData = value; }
		}
		public string XSignalName
		{
			get { return this.xSignalName; }
			set { this.xSignalName = value; }
		}
		public string XAxisName
		{
			get { return this.xAxisName; }
			set { this.xAxisName = value; }
		}
		public Unit XUnits
		{
			get { return this.xUnits; }
			set
			{
				// The old factor is kept because lines with their own X data are rescaled by the
				// ratio of the new factor to the old one.
				Unit oldUnits = this.xUnits;

				this.xUnits = value;

				// The generated axis exists only once SetXData has filled xBaseData, so without
				// one there is nothing to rebuild.
				if (this.xBaseData != null)
				{
					// Clearing xBaseData forces SetXData to rebuild at the same length, since it
					// otherwise regenerates only when asked for more points.
					int xBaseDataLength = this.xBaseData.Length;

					this.xBaseData = null;
					this.SetXData(xBaseDataLength);
				}

                // Lines that use the shared axis recalculate from the regenerated values, while
                // lines with their own X data only get a rescaled unit.
                foreach (PlotLine plotLine in this.plotLines)
                {
					if (plotLine.HasOwnXData)
					{
						// With an old factor of 2, a new factor of 4 and a line factor of 3, the
						// line's new factor is 4 / 2 * 3 = 6, under the new unit name.
						plotLine.XUnits = new Unit(this.xUnits.Name, this.xUnits.ConversionFactor / oldUnits.ConversionFactor * plotLine.XUnits.ConversionFactor);
					}
					else
						plotLine.CalculateData();
				}				
			}
		}
		/// <summary>
		/// Joins the signal name, axis name and units with spaces, wrapping the last two in
		/// parentheses and leaving out empty parts; a signal "Time" with an empty axis name gives
		/// "Time" followed by the units in parentheses.
		/// </summary>
		public string XLabelText
		{
			get
			{
				string ret = "";

				if (this.xSignalName != null)
					ret = this.xSignalName;

				if (this.xAxisName != null && this.xAxisName != "")
					ret = ret + (ret == "" ? "" : " ") + "(" + this.xAxisName + ")";

				if (this.xUnits != null && this.xUnits != "")
					ret = ret + (ret == "" ? "" : " ") + "(" + this.xUnits + ")";

				return ret;
			}
		}

		/// <summary>
		/// Set only by the constructor and read-only afterwards.
		/// </summary>
		public bool TwoDimensional
		{
			get { return this.twoDimensional; }
		}

		public bool IsPhase
		{
			get { return this.isPhase; }
			set { this.isPhase = value; }
		}

		public List<double> XValueLines
		{
			get { return this.xValueLines; }
			set { this.xValueLines = value; }
		}

		public List<double> YValueLines
		{
			get { return this.yValueLines; }
			set { this.yValueLines = value; }
		}

		public PlotBounds DataBounds
		{
			get { return dataBounds; }
		}

        /// <summary>
        /// Backing delegate for BoundsChanged; the Synchronized accessors lock on this instance
        /// while subscribers are added or removed.
        /// </summary>
        private EventHandler boundsChanged;
        public event EventHandler BoundsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                boundsChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                boundsChanged -= value;
            }
        }

        public int Count
        {
            get
            {
                return this.plotLines.Count;
            }
        }

        /// <summary>
        /// Delegates to the list, so an out-of-range index throws just as the list indexer does.
        /// </summary>
        public PlotLine this[int index]
        {
            get { return this.plotLines[index]; }
        }

        public IEnumerator<PlotLine> GetEnumerator()
        {
            return this.plotLines.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.plotLines.GetEnumerator();
        }

		/// <summary>
		/// Every other constructor chains to this one; it stores the settings but adds no lines and
		/// does not compute bounds, so DataBounds stays null until a line is added or Clear or
		/// Remove runs.
		/// </summary>
		public PlotData(double[] xData, string xSignalName, string xAxisName, Unit xUnits, bool twoDimensional, bool isPhase, List<double> xValueLines, List<double> yValueLines)
		{
			// Scrub works in place, so the caller's array has its NaN and infinite values replaced
			// too.
			this.xData = PlotData.Scrub(xData);
			this.xSignalName = xSignalName;
			this.xAxisName = xAxisName;
			this.xUnits = xUnits;

			this.twoDimensional = twoDimensional;

			this.isPhase = isPhase;

			this.xValueLines = xValueLines;
			this.yValueLines = yValueLines;
		}
        
        public PlotData(double[] xData, string xSignalName, string xAxisName, Unit xUnits, bool twoDimensional, List<double> xValueLines, List<double> yValueLines)
			: this(xData, xSignalName, xAxisName, xUnits, twoDimensional, false, xValueLines, yValueLines)
		{
        }

        public PlotData(string xSignalName, string xAxisName, Unit xUnits, bool twoDimensional, List<double> xValueLines, List<double> yValueLines)
			: this(null, xSignalName, xAxisName, xUnits, twoDimensional, xValueLines, yValueLines)
		{
        }

		/// <summary>
		/// The given rate becomes the conversion factor of an "ms" unit, so generated X value i is
		/// i times this rate.
		/// </summary>
		public PlotData(double sampleRate, bool twoDimensional, List<double> xValueLines, List<double> yValueLines)
			: this("Time", "", new Unit("ms", sampleRate), twoDimensional, xValueLines, yValueLines)
		{
        }

		/* X Y */
		public PlotData(double[] xData, double[] yData, string xSignalName, string ySignalName, string xAxisName, string yAxisName, Unit xUnits, Unit yUnits, Color color, ConditionalPlotInfo[] conditionalPlots, bool twoDimensional, List<double> xValueLines, List<double> yValueLines)
			: this(xData, xSignalName, xAxisName, xUnits, twoDimensional, xValueLines, yValueLines)
		{
			// The same X array serves as both the shared axis and the new line's own X data.
			this.Add(xData, xSignalName, xAxisName, xUnits, yData, ySignalName, yAxisName, yUnits, color, conditionalPlots);
		}
		/* Y */
        public PlotData(double[] yData, string xSignalName, string ySignalName, string xAxisName, string yAxisName, Unit xUnits, Unit yUnits, Color color, ConditionalPlotInfo[] conditionalPlots, bool twoDimensional, List<double> xValueLines, List<double> yValueLines)
			: this(null, xSignalName, xAxisName, xUnits, twoDimensional, xValueLines, yValueLines)
		{
			// Adds a Y-only line, so no X data is supplied for it.
			this.Add(yData, ySignalName, yAxisName, yUnits, color, conditionalPlots);
		}

		/* X Y */
		public PlotData(double[] xData, double[] yData, string xSignalName, string ySignalName, string xAxisName, string yAxisName, Unit xUnits, Unit yUnits, Color color, bool connectPoints, bool markPoints, ConditionalPlotInfo[] conditionalPlots, bool twoDimensional, List<double> xValueLines, List<double> yValueLines)
			: this(xData, xSignalName, xAxisName, xUnits, twoDimensional, xValueLines, yValueLines)
		{
			this.Add(xData, xSignalName, xAxisName, xUnits, yData, ySignalName, yAxisName, yUnits, color, connectPoints, markPoints, conditionalPlots);
		}
		/* Y */
        public PlotData(double[] yData, string xSignalName, string ySignalName, string xAxisName, string yAxisName, Unit xUnits, Unit yUnits, Color color, bool connectPoints, bool markPoints, ConditionalPlotInfo[] conditionalPlots, bool twoDimensional, List<double> xValueLines, List<double> yValueLines)
			: this(null, xSignalName, xAxisName, xUnits, twoDimensional, xValueLines, yValueLines)
		{
			this.Add(yData, ySignalName, yAxisName, yUnits, color, connectPoints, markPoints, conditionalPlots);
		}

        /* Y */
        public PlotData(double sampleRate, double[] yData, string ySignalName, string yAxisName, Unit yUnits, Color color, ConditionalPlotInfo[] conditionalPlots, bool twoDimensional, List<double> xValueLines, List<double> yValueLines)
			: this(sampleRate, twoDimensional, xValueLines, yValueLines)
		{
			// Here the shared axis comes from the sample-rate unit rather than from an array.
			this.Add(yData, ySignalName, yAxisName, yUnits, color, conditionalPlots);
		}

        public PlotData(double[] xData, string xSignalName, string xAxisName, Unit xUnits, bool twoDimensional, bool isPhase)
            : this(xData, xSignalName, xAxisName, xUnits, twoDimensional, isPhase, null, null)
        {
        }

        public PlotData(double[] xData, string xSignalName, string xAxisName, Unit xUnits, bool twoDimensional)
            : this(xData, xSignalName, xAxisName, xUnits, twoDimensional, false, null, null)
		{
        }

        public PlotData(string xSignalName, string xAxisName, Unit xUnits, bool twoDimensional)
            : this(null, xSignalName, xAxisName, xUnits, twoDimensional, null, null)
		{
        }

        public PlotData(double sampleRate, bool twoDimensional)
			: this("Time", "", new Unit("ms", sampleRate), twoDimensional, null, null)
		{
        }

		/* X Y */
		public PlotData(double[] xData, double[] yData, string xSignalName, string ySignalName, string xAxisName, string yAxisName, Unit xUnits, Unit yUnits, Color color, ConditionalPlotInfo[] conditionalPlots, bool twoDimensional)
			: this(xData, yData, xSignalName, ySignalName, xAxisName, yAxisName, xUnits, yUnits, color, conditionalPlots, twoDimensional, null, null)
		{
		}
		/* Y */
        public PlotData(double[] yData, string xSignalName, string ySignalName, string xAxisName, string yAxisName, Unit xUnits, Unit yUnits, Color color, ConditionalPlotInfo[] conditionalPlots, bool twoDimensional)
			: this(yData, xSignalName, ySignalName, xAxisName, yAxisName, xUnits, yUnits, color, conditionalPlots, twoDimensional, null, null)
		{
		}

        /* Y */
        public PlotData(double sampleRate, double[] yData, string ySignalName, string yAxisName, Unit yUnits, Color color, ConditionalPlotInfo[] conditionalPlots, bool twoDimensional)
			: this(sampleRate, yData, ySignalName, yAxisName, yUnits, color, conditionalPlots, twoDimensional, null, null)
		{
        }

		/// <summary>
		/// The single overload that creates lines; all other Add overloads and the line-adding
		/// constructors arrive here, and the bounds are rebuilt after each addition.
		/// </summary>
		public void Add(double[] xData, string xSignalName, string xAxisName, Unit xUnits, double[] yData, string ySignalName, string yAxisName, Unit yUnits, Color color, bool connectPoints, bool markPoints, ConditionalPlotInfo[] conditionalPlots)
		{
			plotLines.Add(new PlotLine(this, xData, xSignalName, xAxisName, xUnits, yData, ySignalName, yAxisName, yUnits, color, connectPoints, markPoints, conditionalPlots));
            this.SetDataBounds();
		}

		public void Add(double[] xData, string xSignalName, string xAxisName, Unit xUnits, double[] yData, string ySignalName, string yAxisName, Unit yUnits, Color color, ConditionalPlotInfo[] conditionalPlots)
		{
			// Default drawing: points connected and not marked.
			this.Add(xData, xSignalName, xAxisName, xUnits, yData, ySignalName, yAxisName, yUnits, color, true, false, conditionalPlots);
		}

		public void Add(double[] xData, string xSignalName, string xAxisName, Unit xUnits, double[] yData, string ySignalName, string yAxisName, Unit yUnits, Color color, bool connectPoints, bool markPoints)
		{
			this.Add(xData, xSignalName, xAxisName, xUnits, yData, ySignalName, yAxisName, yUnits, color, connectPoints, markPoints, null);
		}

		public void Add(double[] xData, string xSignalName, string xAxisName, Unit xUnits, double[] yData, string ySignalName, string yAxisName, Unit yUnits, Color color)
		{
			this.Add(xData, xSignalName, xAxisName, xUnits, yData, ySignalName, yAxisName, yUnits, color, null);
		}


        /// <summary>
        /// The Y-only overloads pass null for every X argument.
        /// </summary>
        public void Add(double[] yData, string ySignalName, string yAxisName, Unit yUnits, Color color, bool connectPoints, bool markPoints, ConditionalPlotInfo[] conditionalPlots)
		{
            this.Add(null, null, null, null, yData, ySignalName, yAxisName, yUnits, color, connectPoints, markPoints, conditionalPlots);
		}

        public void Add(double[] yData, string ySignalName, string yAxisName, Unit yUnits, Color color, bool connectPoints, bool markPoints)
		{
            this.Add(null, null, null, null, yData, ySignalName, yAxisName, yUnits, color, connectPoints, markPoints, null);
        }

        public void Add(double[] yData, string ySignalName, string yAxisName, Unit yUnits, Color color, ConditionalPlotInfo[] conditionalPlots)
		{
            this.Add(null, null, null, null, yData, ySignalName, yAxisName, yUnits, color, conditionalPlots);
		}

        public void Add(double[] yData, string ySignalName, string yAxisName, Unit yUnits, Color color)
		{
            this.Add(null, null, null, null, yData, ySignalName, yAxisName, yUnits, color, null);
		}

        /// <summary>
        /// Recomputing after the clear leaves DataBounds at its empty starting values and still
        /// raises BoundsChanged.
        /// </summary>
        public void Clear()
        {
            this.plotLines.Clear();
            this.SetDataBounds();
        }

		/// <summary>
		/// Returns false when the line is not in the list; the bounds are recomputed and the event
		/// raised in either case.
		/// </summary>
		public bool Remove(PlotLine item)
		{
            bool ret = this.plotLines.Remove(item);

            if (ret)
			{
                // Removing a line shifts the ones after it down, so every Index is rewritten to
                // its new position, for example indices 0, 2, 3 becoming 0, 1, 2.
                for (int i = 0; i < this.plotLines.Count; i++)
				{
                    this.plotLines[i].Index = i;
                }
			}

            this.SetDataBounds();

			return ret;
		}

		/// <summary>
		/// Replaces NaN with 0, negative infinity with double.MinValue and positive infinity with
		/// double.MaxValue, changing and returning the same array; null is returned unchanged.
		/// </summary>
		internal static double[] Scrub(double[] data)
		{
			if (data != null)
			{
				for (int i = 0; i < data.Length; i++)
				{
					if (double.IsNaN(data[i]))
						data[i] = 0;
					else if (double.IsNegativeInfinity(data[i]))
						data[i] = double.MinValue;
					else if (double.IsPositiveInfinity(data[i]))
						data[i] = double.MaxValue;
				}
			}
			return data;
		}

		/// <summary>
		/// Ensures the generated axis holds at least the given number of points; a shorter request
		/// keeps the existing longer arrays.
		/// </summary>
		internal void SetXData(int length)
		{
			if (this.xBaseData == null || this.xBaseData.Length < length)
			{
				// With a conversion factor of zero or below, nothing is generated and any existing
				// arrays remain as they were.
				if (this.xUnits.ConversionFactor > 0)
				{
					this.xBaseData = new double[length];
					this.xData = new double[length];
					for (int i = 0; i < length; i++)
					{
						// With length 4 and factor 0.5, the base is 0, 1, 2, 3 and the X values
						// are 0, 0.5, 1, 1.5.
						this.xBaseData[i] = i;
						this.xData[i] = i * xUnits.ConversionFactor;
					}
				}
			}
		}

		/// <summary>
		/// Merges every line's bounds into a new combined box, then notifies subscribers.
		/// </summary>
		internal void SetDataBounds()
		{
            // Minimums start at the largest value and maximums at the smallest, so the first
            // line's bounds replace them; with no lines the box stays inverted this way.
            this.dataBounds = new PlotBounds(int.MaxValue, int.MinValue, double.MaxValue, double.MinValue, double.MaxValue, double.MinValue);
            foreach (PlotLine plotLine in this.plotLines)
            {
                if (plotLine.DataBounds.TMin < this.dataBounds.TMin)
                    this.dataBounds.TMin = plotLine.DataBounds.TMin;
                
                if (plotLine.DataBounds.TMax > this.dataBounds.TMax)
                    this.dataBounds.TMax = plotLine.DataBounds.TMax;

                if (plotLine.DataBounds.XMin < this.dataBounds.XMin)
					this.dataBounds.XMin = plotLine.DataBounds.XMin;
				
                if (plotLine.DataBounds.XMax > this.dataBounds.XMax)
					this.dataBounds.XMax = plotLine.DataBounds.XMax;

				if (plotLine.DataBounds.YMin < this.dataBounds.YMin)
					this.dataBounds.YMin = plotLine.DataBounds.YMin;

				if (plotLine.DataBounds.YMax > this.dataBounds.YMax)
					this.dataBounds.YMax = plotLine.DataBounds.YMax;
            }

            // Raised after every recomputation, even when the bounds are the same as before.
            if (this.boundsChanged != null)
            {
                this.boundsChanged(this, new EventArgs());
            }
		}
	}
}
