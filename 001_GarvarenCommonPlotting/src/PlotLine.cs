using System;
using System.Drawing;

namespace Garvaren.Common.Plotting
{
    /// <summary>
    /// Represents a single line on a plot.
    /// </summary>
    public class PlotLine
    {
        /// <summary>
        /// Raw samples as supplied, before unit conversion. A null xBaseData means this line shares
        /// the parent PlotData's X axis.
        /// </summary>
        private double[] xBaseData;
        private double[] yBaseData;

        private PlotData plotData;

        /// <summary>
        /// The plot data this line belongs to
        /// </summary>
        public PlotData PlotData
        {
            get
            {
                return plotData;
            }
            internal set
            {
                plotData = value;
            }
        }

        /// <summary>
        /// Whether this line has its own X axis data
        /// </summary>
        public bool HasOwnXData
        {
            get
            {
                return xBaseData != null;
            }
        }

        #region Public properties defining X axis
        /// <summary>
        /// Converted X samples. This is only filled in when the line has its own X data; otherwise
        /// XData reads the parent's array.
        /// </summary>
        private double[] xData;
		/// <summary>
		/// The X axis data collection
		/// </summary>
        public double[] XData
        {
            get
            {
                // if this PlotLine has its own xData, then return it, else return plotData.XData
                return (xBaseData != null) ? xData : plotData.XData;
            }
        }

        private string xSignalName;
		/// <summary>
		/// The X axis signal name
		/// </summary>
        public string XSignalName
        {
            get
            {
                return (xBaseData != null) ? xSignalName : plotData.XSignalName;
            }
            // When the line shares the parent's X axis the assignment is silently ignored, and the
            // parent's value keeps being returned.
            set
            {
                // only allow setting if this PlotLine has its own xData
                if (xBaseData != null)
                    xSignalName = value;
            }
        }

        string xAxisName;
        /// <summary>
        /// The name of the X axis
        /// </summary>
        public string XAxisName
        {
            get
            {
                return (xBaseData != null) ? xAxisName : plotData.XAxisName;
            }
            set
            {
                // only allow setting if this PlotLine has its own xData
                if (xBaseData != null)
                    xAxisName = value;
            }
        }

        private Unit xUnits;
        /// <summary>
        /// The X axis data units
        /// </summary>
        public Unit XUnits
        {
            get
            {
                // if this PlotLine has its own xData, then return its units, else return plotData.XUnits
                return (xBaseData != null) ? xUnits : plotData.XUnits;
            }
            set
            {
                // Unlike the name setters, this throws instead of ignoring the value, because
                // changing units has to trigger a rescale that only the owning PlotData can do for
                // a shared axis.
                if (xBaseData == null)
                    throw new ArgumentException("This PlotLine does not have its own XData defined.  Set the units on the parent PlotData instead.");
                else
                {
                    xUnits = value;
                    // Recomputes the converted arrays and bounds, so the new conversion factor
                    // takes effect right away.
                    CalculateData();
                }
            }
        }

		/// <summary>
		/// The X axis text that will be displayed
		/// </summary>
        public string XLabelText
        {
            get
            {
                // If this PlotLine doesn't have its own xData, then return plotData.XLabelText
                if (xBaseData == null)
                    return plotData.XLabelText;
                else
                {
                    // Each non-empty part is appended with a single space in between. For example,
                    // signal "Speed", axis "Left" and unit "km/h" give "Speed (Left) (km/h)".
                    string axisText = XSignalName;

                    if (XAxisName != string.Empty)
                    {
                        axisText += (axisText == String.Empty ? "" : " ") + "(" + XAxisName + ")";
                    }

                    if (XUnits != string.Empty)
                    {
                        axisText += (axisText == String.Empty ? "" : " ") + "(" + XUnits + ")";
                    }

                    return axisText;
                }
            }
        }
        #endregion

        #region Public properties defining Y axis
        private double[] yData;
		/// <summary>
		/// The Y axis data collection
		/// </summary>
        public double[] YData
        {
            get
            {
                return yData;
            }
        }

        private string ySignalName;
		/// <summary>
		/// The Y axis signal name
		/// </summary>
        public string YSignalName
        {
            get
            {
                return ySignalName;
            }
            set
            {
                ySignalName = value;
            }
        }

        private string yAxisName;
		/// <summary>
		/// The name of the Y axis
		/// </summary>
        public string YAxisName
        {
            get
            {
                return yAxisName;
            }
            set
            {
                yAxisName = value;
            }
        }
        private Unit yUnits;
        public Unit YUnits
        {
            get
            {
                return yUnits;
            }
            set
            {
                yUnits = value;
                // Every unit change rebuilds both converted arrays and the bounds, not just Y.
                CalculateData();
            }
        }

		/// <summary>
		/// The Y axis text that will be displayed
		/// </summary>
        public string YLabelText
        {
            get
            {
                string axisText = YSignalName;

                if (YAxisName != string.Empty)
                {
                    axisText += (axisText == String.Empty ? "" : " ") + "(" + YAxisName + ")";
                }

                if (YUnits != string.Empty)
                {
                    axisText += (axisText == String.Empty ? "" : " ") + "(" + YUnits + ")";
                }

                return axisText;
            }
        }


        public int Count
        {
            get
            {
                // The X and Y arrays can differ in length, so only the shorter length is safe to
                // index in both.
                return Math.Min(XData.GetLength(0), yData.GetLength(0));
            }
        }
        #endregion

        #region Plot Appearance Tweaking
        private Color color;

        public Color Color
        {
            get { return color; }
            set { color = value; }
        }
        private bool connectPoints = true;

        public bool ConnectPoints
        {
            get { return connectPoints; }
            set { connectPoints = value; }
        }
        private bool markPoints;

        public bool MarkPoints
        {
            get { return markPoints; }
            set { markPoints = value; }
        }
        #endregion

        private ConditionalPlotInfo[] conditionalPlots;

        public ConditionalPlotInfo[] ConditionalPlots
        {
            get { return conditionalPlots; }
            set { conditionalPlots = value; }
        }

        private PlotBounds dataBounds;

        public PlotBounds DataBounds
        {
            get { return dataBounds; }
        }

        #region Line Analysis
		/// <summary>
		/// Obtains the specified data sample
		/// </summary>
        public PlotPoint this[int sample]
        {
            get
            {
                // An out-of-range index returns PlotPoint.None instead of throwing.
                if ((sample < 0) || (sample > XData.GetUpperBound(0)) || (sample > yData.GetUpperBound(0)))
                    return PlotPoint.None;
                else
                    return new PlotPoint(sample, XData[sample], yData[sample], this);
            }
        }

		/// <summary>
		/// Obtains the specified data sample
		/// </summary>
        public PlotPoint this[double x]
        {
            // This assumes XData is sorted ascending and has at least one sample. With no exact
            // match, the result is the lower neighbour of x: index 0 below the range, and the
            // second last sample above it. For example, X {0,10,20,30} and x = 14 narrow to
            // min=1, max=2 and return sample 1.
            get
            {
                // Assume the data is monotonically increasing; binary search for the requested sample.
                int minIndex = 0;
                // This uses Count rather than XData's length, so the search never runs past the
                // end of the shorter Y array.
                int maxIndex = this.Count - 1;
                int midIndex = minIndex;

                double midValue;

                // Special case:  quit if the requested sample is the first or last point.
                if (XData[minIndex] == x)
                {
                    midIndex = maxIndex = minIndex;
                }
                else if (XData[maxIndex] == x)
                {
                    midIndex = minIndex = maxIndex;
                }
                else
                {
                    // binary search (logarithmic complexity)
                    while (maxIndex - minIndex > 1)
                    {
                        midIndex = minIndex + (maxIndex - minIndex) / 2;

                        midValue = XData[midIndex];

                        if (midValue == x)
                        {
                            maxIndex = minIndex = midIndex;
                            break;
                        }
                        else if (midValue > x)
                            maxIndex = midIndex;
                        else
                            minIndex = midIndex;
                    }
                }

                return this[minIndex];
            }
        }

		/// <summary>
		/// The array index number
		/// </summary>
        public int Index
        {
            get
            {
                return index;
            }
            internal set
            {
                index = value;
            }
        }

		/// <summary>
		/// Sets the X and Y Data
		/// </summary>
		/// <param name="xData">The X axis data</param>
		/// <param name="yData">The Y axis data</param>
        public void SetData(double[] xData, double[] yData)
        {
            // The arrays are kept as passed, without the Scrub step the constructor applies.
            xBaseData = xData;
            yBaseData = yData;
            CalculateData();
        }

        public override string ToString()
        {
            return "{" + YLabelText + "}";
        }
        #endregion

        internal PlotLine(PlotData plotData, double[] xData, string xSignalName, string xAxisName, Unit xUnits, double[] yData, string ySignalName, string yAxisName, Unit yUnits, Color color, bool connectPoints, bool markPoints, ConditionalPlotInfo[] conditionalPlots)
        {
            if (plotData == null)
                throw new ArgumentNullException("plotData");

            if (xData != null)
            {
                if (xSignalName == null)
                    throw new ArgumentNullException("xSignalName");
                if (xAxisName == null)
                    throw new ArgumentNullException("xAxisName");
                if (xUnits == null)
                    throw new ArgumentNullException("xUnits");
            }

            if (yData == null)
                throw new ArgumentNullException("yData");
            if (ySignalName == null)
                throw new ArgumentNullException("ySignalName");
            if (yAxisName == null)
                throw new ArgumentNullException("yAxisName");
            if (yUnits == null)
                throw new ArgumentNullException("yUnits");

            // This is captured before the line is added to the parent, so it becomes the line's
            // position in the parent's collection.
            index = plotData.Count;
            this.plotData = plotData;
            // X names and units are only required when the line has its own X data; otherwise the
            // parent provides them.
            xBaseData = PlotData.Scrub(xData);
            this.xSignalName = xSignalName;
            this.xAxisName = xAxisName;
            this.xUnits = xUnits;
            yBaseData = PlotData.Scrub(yData);
            this.ySignalName = ySignalName;
            this.yAxisName = yAxisName;
            this.yUnits = yUnits;
            this.color = color;
            this.connectPoints = connectPoints;
            this.markPoints = markPoints;
            this.conditionalPlots = conditionalPlots;

            CalculateData();
        }


        public ConditionalPlotInfo GetConditionalPlot(int t)
        {
            if (conditionalPlots != null)
            {
                // The search runs from the last entry back, so later conditions take precedence
                // when several flag the same sample. Null entries are skipped.
                for (int i = conditionalPlots.GetUpperBound(0); i >= 0; i--)
                {
                    if (conditionalPlots[i] != null && conditionalPlots[i].Flag(t))
                        return conditionalPlots[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Order matters here. The parent's shared X array must be sized from this line's Y length
        /// before TMax reads XData, and the bounds must be set before the parent combines them.
        /// </summary>
        internal void CalculateData()
        {
            if (xBaseData != null)
            {
                xData = new double[xBaseData.GetLength(0)];
                for (int i = 0; i < xBaseData.GetLength(0); i++)
                {
                    xData[i] = xBaseData[i] * xUnits.ConversionFactor;
                }
            }

            yData = new double[yBaseData.GetLength(0)];
            for (int i = 0; i < yBaseData.GetLength(0); i++)
            {
                yData[i] = yBaseData[i] * yUnits.ConversionFactor;
            }

            if (xBaseData == null) // if this PlotLine doesn't have its own xData
            {
                // The parent is asked to provide a shared X axis at least as long as this line's
                // samples.
                plotData.SetXData(yBaseData.GetLength(0));
            }

            dataBounds.TMin = 0;
            // This is the last index that is valid in both arrays. With no samples it becomes -1.
            dataBounds.TMax = Math.Min(yBaseData.GetLength(0), XData.GetLength(0)) - 1;

            SetMinMax();

            this.PlotData.SetDataBounds();
        }

        private void SetMinMax()
        {
            // With zero or one usable sample (TMax <= 0), the min and max values are left
            // unchanged.
            if (dataBounds.TMax > 0)
            {
                dataBounds.YMin = dataBounds.YMax = yData[dataBounds.TMin];
                dataBounds.XMin = dataBounds.XMax = XData[dataBounds.TMin];

                for (int i = dataBounds.TMin + 1; i <= dataBounds.TMax; i++)
                {
                    if (yData[i] < dataBounds.YMin)
                        dataBounds.YMin = yData[i];
                    if (yData[i] > dataBounds.YMax)
                        dataBounds.YMax = yData[i];

                    if (XData[i] < dataBounds.XMin)
                        dataBounds.XMin = XData[i];
                    if (XData[i] > dataBounds.XMax)
                        dataBounds.XMax = XData[i];
                }

                // Avoid zero-sized bounds when all values are equal
                if (dataBounds.YMin == dataBounds.YMax)
                {
                    // A flat Y series is widened to ±1 so the plotted range never has zero height.
                    // For example, all 5s give 4..6.
                    dataBounds.YMin -= 1;
                    dataBounds.YMax += 1;
                }
                if (dataBounds.XMin == dataBounds.XMax)
                {
                    // X is widened only upward, so a shared starting X stays at the left edge.
                    dataBounds.XMax += 1;
                }
            }
        }

		int index;
    }

    #region PlotSignals
    public abstract class ConditionalPlotInfo
    {
        public ConditionalPlotAction Action = ConditionalPlotAction.DifferentColor;
        public Color ConditionalColor = Color.Red;

        public abstract bool Flag(int ticks);

        // Allows a ConditionalPlotInfo to be assigned to an array of them without explicitly surrounding it with braces.
        public static implicit operator ConditionalPlotInfo[](ConditionalPlotInfo value)
        {
            return new ConditionalPlotInfo[] { value };
        }
    }

    public class DataConditionalPlotInfo : ConditionalPlotInfo
    {
        public double[] Data;
        public double MaxThreshold = double.PositiveInfinity;
        public double MinThreshold = double.NegativeInfinity;

        public DataConditionalPlotInfo(double[] Data, double MaxThreshold, double MinThreshold, ConditionalPlotAction Action, Color ConditionalColor)
        {
            this.Data = Data;
            this.MaxThreshold = MaxThreshold;
            this.MinThreshold = MinThreshold;
            this.Action = Action;
            this.ConditionalColor = ConditionalColor;
        }

        /// <summary>
        /// The sample index is used directly on Data, so Data must be at least as long as the
        /// plotted line. The bounds are exclusive, so a value equal to a threshold is not flagged.
        /// </summary>
        public override bool Flag(int ticks)
        {
            return (Data[ticks] < MinThreshold || (Data[ticks] > MaxThreshold));
        }
    }

    public class SignalConditionalPlotInfo : ConditionalPlotInfo
    {
        public int[] Data;
        public int SignalMask;
        public bool WhenSignalOn = true;

        public SignalConditionalPlotInfo(int[] Data, bool WhenSignalOn, int SignalMask, ConditionalPlotAction Action, Color ConditionalColor)
        {
            this.Data = Data;
            this.WhenSignalOn = WhenSignalOn;
            this.SignalMask = SignalMask;
            this.Action = Action;
            this.ConditionalColor = ConditionalColor;
        }

        /// <summary>
        /// With WhenSignalOn false, the sample is flagged when none of the masked bits are set. For
        /// example, mask 0x4 and value 0x3 give a flag.
        /// </summary>
        public override bool Flag(int ticks)
        {
            return (((Data[ticks] & SignalMask) != 0) == WhenSignalOn);
        }
    }
    #endregion
}
