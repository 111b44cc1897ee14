/*
 * Shows acceleration, velocity and position against time for a single move, a single sequence or
 * every sequence of a project, and can print the plot or export it to CSV. Each constructor turns
 * its input into an array of sequences with a matching array of labels. SetupPlotLines then adds
 * three lines per sequence to the plot area and keeps the resulting Plot objects in three arrays
 * indexed by sequence. The check boxes and the Export writer both work from those arrays, so
 * SetupPlotLines must run before any of them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Garvaren.Common.Plotting;
using System.IO;
using System.Drawing;

namespace Garvaren.MotorSizer
{
    public partial class PlotForm : Form
    {
        /// <summary>
        /// Samples generated for each move, passed to GeneratePlot. The same value is used as the
        /// stride when picking move start times, so the two must stay equal.
        /// </summary>
        private const int NumPoints = 1001;
        
        /// <summary>
        /// Three parallel arrays with one Plot per sequence, at the same index as in sequences;
        /// filled by SetupPlotLines.
        /// </summary>
        private Plot[] accelerationPlots;
        private Plot[] velocityPlots;
        private Plot[] positionPlots;

        /// <summary>
        /// Data source and per-line label for each plotted sequence; both arrays always have the
        /// same length.
        /// </summary>
        private SequenceData[] sequences;
        private string[] sequenceLabels;

        public PlotForm(MoveData profile, bool forPrinting)
        {
            InitializeComponent();

            // A single move is wrapped in DummySequence so it can go through the same
            // sequence-based plotting path as real sequences.
            this.sequences = new SequenceData[] { new DummySequence(profile) };
            // One entry, so the parallel arrays line up; the empty label is passed to the plot
            // line.
            this.sequenceLabels = new string[] { "" };

            this.Text = "Plot - " + profile.Name;

            this.SetupPlotLines();

            if (forPrinting)
            {
                // We'll print directly from the PlotArea

                this.Visible = false;
            }
            else
            {
                // Called directly to match the plot lines' visibility and the Print/Export state
                // to the check boxes' starting values (only Acceleration starts checked).
                this.checkBox_CheckedChanged(null, null);
            }
        }

        public PlotForm(MoveData profile)
            : this(profile, false)
        {

        }

        public PlotForm(SequenceData sequence, bool forPrinting)
        {
            InitializeComponent();

            this.sequences = new SequenceData[] { sequence };
            this.sequenceLabels = new string[] { "" };

            this.Text = "Plot - " + sequence.Name;

            this.SetupPlotLines();

            if (forPrinting)
            {
                // Hides the form and checks all three boxes, so every line is visible when
                // printed.
                this.SetupForPrinting();
            }

            // Runs on both paths; after SetupForPrinting it enforces all three lines as visible.
            this.checkBox_CheckedChanged(null, null);
        }

        public PlotForm(SequenceData sequence)
            : this(sequence, false)
        {

        }

        public PlotForm(ProjectData project, bool forPrinting)
        {
            InitializeComponent();

            // Every sequence of the project is plotted, and each sequence name becomes its lines'
            // label so overlaid sequences can be told apart.
            List<SequenceData> sequenceList = project.Sequences;
            this.sequences = sequenceList.ToArray();
            this.sequenceLabels = new string[sequenceList.Count];
            for (int seqIndex = 0; seqIndex < sequenceList.Count; seqIndex++)
            {
                this.sequenceLabels[seqIndex] = sequenceList[seqIndex].Name;
            }

            this.Text = "Plot - " + project.Name;

            this.SetupPlotLines();

            if (forPrinting)
            {
                // We'll print directly from the PlotArea

                this.Visible = false;
            }
            else
            {
                this.checkBox_CheckedChanged(null, null);
            }
        }

        public PlotForm(ProjectData project)
            : this(project, false)
        {

        }

        /// <summary>
        /// Gives callers access to the plot control, for example to print it from a hidden form
        /// built with forPrinting set.
        /// </summary>
        public PlotArea PlotArea
        {
            get
            {
                return this.plotArea;
            }
        }

        /// <summary>
        /// Shared handler for all three check boxes, also called with null arguments from the
        /// constructors; it reads only the check boxes, never sender or e.
        /// </summary>
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // The visibility changes for all sequences are wrapped in one BeginInit/EndInit pair
            // on the plot area.
            this.plotArea.BeginInit();
            for (int seqIndex = 0; seqIndex < this.sequences.GetLength(0); seqIndex++)
            {
                this.accelerationPlots[seqIndex].Visible = this.accelerationCheckBox.Checked;
                this.velocityPlots[seqIndex].Visible = this.velocityCheckBox.Checked;
                this.positionPlots[seqIndex].Visible = this.positionCheckBox.Checked;
            }
            this.plotArea.EndInit();

            // Print and Export are enabled only while at least one line type is checked, so
            // neither works on an empty plot.
            if (this.accelerationCheckBox.Checked || this.velocityCheckBox.Checked || this.positionCheckBox.Checked)
            {
                this.ultraToolbarsManager.Tools["Print"].SharedProps.Enabled = true;
                this.ultraToolbarsManager.Tools["Export"].SharedProps.Enabled = true;
            }
            else
            {
                this.ultraToolbarsManager.Tools["Print"].SharedProps.Enabled = false;
                this.ultraToolbarsManager.Tools["Export"].SharedProps.Enabled = false;
            }
        }

        private void ultraToolbarsManager_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            try
            {
                // Keys match the tool keys set in InitializeComponent; other tools, such as the
                // Plot menu, fall through and do nothing.
                switch (e.Tool.Key)
                {
                    case "Print":
                        this.plotArea.Print();
                        break;
                    case "Export":
                        this.Export();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from printing or exporting, including file I/O errors, is shown as
                // an error box instead of escaping the event handler.
                MessageBox.Show(this, "Error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SetupPlotLines()
        {
            // A project with no sequences gives empty arrays and adds no lines.
            int numSequences = this.sequences.GetLength(0);

            // Prepare for which data goes with which move
            List<double>[] moveStartTimes = new List<double>[numSequences];

            // Plot data
            this.positionPlots = new Plot[numSequences];
            this.velocityPlots = new Plot[numSequences];
            this.accelerationPlots = new Plot[numSequences];
            for (int seqIndex = 0; seqIndex < numSequences; seqIndex++)
            {
                // Returns time, acceleration, speed and distance samples for the whole sequence,
                // NumPoints per move, together with the unit of each.
                MotorSizerPlotData sequencePlot = this.sequences[seqIndex].GeneratePlot(NumPoints);

                // Fill in when the moves start
                moveStartTimes[seqIndex] = new List<double>();
                // Takes the time of the first sample in each block of NumPoints samples. With 1001
                // points and 3003 samples, that is indices 0, 1001 and 2002. The resulting list is
                // passed to all three lines of this sequence.
                for (int timeIndex = 0; timeIndex < sequencePlot.TimeData.GetLength(0); timeIndex += NumPoints)
                {
                    moveStartTimes[seqIndex].Add(sequencePlot.TimeData[timeIndex]);
                }      

                // Add the plot lines
                this.plotArea.Add(new PlotData(
                    sequencePlot.TimeData,
                    sequencePlot.AccelerationData,
                    "Time",
                    "Accel.",
                    "",
                    this.sequenceLabels[seqIndex],
                    new Unit(UnitConverter.GetNamesAttribute(sequencePlot.TimeUnit).ShortName, 1),
                    new Unit(UnitConverter.GetNamesAttribute(sequencePlot.AccelerationUnit).ShortName, 1),
                    Color.Navy,
                    true,
                    false,
                    null,
                    false,
                    moveStartTimes[seqIndex],
                    null));
                // Reads back the line just added as the last item of the plot area; this relies on
                // Add appending to the end.
                this.accelerationPlots[seqIndex] = this.plotArea[this.plotArea.Count - 1];

                this.plotArea.Add(new PlotData(
                    sequencePlot.TimeData,
                    sequencePlot.SpeedData,
                    "Time",
                    "Velocity",
                    "",
                    this.sequenceLabels[seqIndex],
                    new Unit(UnitConverter.GetNamesAttribute(sequencePlot.TimeUnit).ShortName, 1),
                    new Unit(UnitConverter.GetNamesAttribute(sequencePlot.SpeedUnit).ShortName, 1),
                    Color.Teal,
                    true,
                    false,
                    null,
                    false,
                    moveStartTimes[seqIndex],
                    null));
                // Velocity uses the sequence's SpeedData and SpeedUnit; units are built from the
                // unit's short name with a factor of 1.
                this.velocityPlots[seqIndex] = this.plotArea[this.plotArea.Count - 1];

                this.plotArea.Add(new PlotData(
                    sequencePlot.TimeData,
                    sequencePlot.DistanceData,
                    "Time",
                    "Position",
                    "",
                    this.sequenceLabels[seqIndex],
                    new Unit(UnitConverter.GetNamesAttribute(sequencePlot.TimeUnit).ShortName, 1),
                    new Unit(UnitConverter.GetNamesAttribute(sequencePlot.DistanceUnit).ShortName, 1),
                    Color.DarkMagenta,
                    true,
                    false,
                    null,
                    false,
                    moveStartTimes[seqIndex],
                    null));
                // Position uses DistanceData; all three lines of a sequence share TimeData and its
                // move start times.
                this.positionPlots[seqIndex] = this.plotArea[this.plotArea.Count - 1];
            }
        }

        /// <summary>
        /// Returns the checked plots grouped by sequence, with acceleration, velocity and position
        /// in that order. With two sequences and only Velocity and Position checked, this gives
        /// [vel0, pos0, vel1, pos1], which is also the column order of the export.
        /// </summary>
        private List<Plot> GetSelectedPlots()
        {
            List<Plot> list = new List<Plot>();
            for (int seqIndex = 0; seqIndex < this.sequences.GetLength(0); seqIndex++)
            {
                if (this.accelerationCheckBox.Checked)
                {
                    list.Add(accelerationPlots[seqIndex]);
                }

                if (this.velocityCheckBox.Checked)
                {
                    list.Add(velocityPlots[seqIndex]);
                }

                if (this.positionCheckBox.Checked)
                {
                    list.Add(positionPlots[seqIndex]);
                }
            }
            return list;
        }

        private void Export()
        {
            if (this.saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Opens the stream chosen in the dialog; the using block disposes it even if
                // writing throws.
                using (StreamWriter outputFile = new StreamWriter(this.saveFileDialog.OpenFile()))
                {
                    List<Plot> plots = this.GetSelectedPlots();
                    // With nothing selected, the file is created but left empty.
                    if (plots.Count > 0)
                    {
                        // Legend
                        int plotIndex, dataIndex;
                        // Header row: each line gets two columns, X then Y, separated by commas.
                        // There is no comma before the first line.
                        for (plotIndex = 0; plotIndex < plots.Count; plotIndex++)
                        {
                            for (dataIndex = 0; dataIndex < plots[plotIndex].PlotData.Count; dataIndex++)
                            {
                                if (plotIndex > 0 || dataIndex > 0)
                                {
                                    outputFile.Write(",");
                                }

                                PlotLine plotLine = plots[plotIndex].PlotData[dataIndex];

                                // Newlines become spaces and commas are removed from names, axis
                                // names and units, so a header text cannot add rows or columns to
                                // the CSV.
                                outputFile.Write(plotLine.XSignalName.Replace(Environment.NewLine, " ").Replace(",", ""));
                                if (plotLine.XAxisName != "")
                                {
                                    outputFile.Write(" (" + plotLine.XAxisName.Replace(Environment.NewLine, " ").Replace(",", "") + ")");
                                }
                                if (plotLine.XUnits != "")
                                {
                                    outputFile.Write(" (" + plotLine.XUnits.ToString().Replace(Environment.NewLine, " ").Replace(",", "") + ")");
                                }
                                outputFile.Write(",");
                                outputFile.Write(plotLine.YSignalName.Replace(Environment.NewLine, " ").Replace(",", ""));
                                if (plotLine.YAxisName != "")
                                {
                                    outputFile.Write(" (" + plotLine.YAxisName.Replace(Environment.NewLine, " ").Replace(",", "") + ")");
                                }
                                if (plotLine.YUnits != "")
                                {
                                    outputFile.Write(" (" + plotLine.YUnits.ToString().Replace(Environment.NewLine, " ").Replace(",", "") + ")");
                                }
                            }
                        }
                        outputFile.WriteLine();

                        // Data
                        int maxCount = 0;
                        // The row count is the longest line's point count, so every point of every
                        // line is written.
                        for (int plotIndex2 = 0; plotIndex2 < plots.Count; plotIndex2++)
                        {
                            for (int dataIndex2 = 0; dataIndex2 < plots[plotIndex2].PlotData.Count; dataIndex2++)
                            {
                                if (maxCount < plots[plotIndex2].PlotData[dataIndex2].Count)
                                {
                                    maxCount = plots[plotIndex2].PlotData[dataIndex2].Count;
                                }
                            }
                        }
                        // Each row writes an X,Y pair for every line. A line with fewer points
                        // writes a single comma instead, which keeps two empty cells and the
                        // alignment of the later columns. For example, with lines of 3 and 5
                        // points, rows 3 and 4 begin with two empty cells.
                        for (int rowIndex = 0; rowIndex < maxCount; rowIndex++)
                        {
                            for (int columnPlotIndex = 0; columnPlotIndex < plots.Count; columnPlotIndex++)
                            {
                                for (int plotDataIndex = 0; plotDataIndex < plots[columnPlotIndex].PlotData.Count; plotDataIndex++)
                                {
                                    if (columnPlotIndex > 0 || plotDataIndex > 0)
                                    {
                                        outputFile.Write(",");
                                    }

                                    PlotLine plotLine = plots[columnPlotIndex].PlotData[plotDataIndex];
                                    if (rowIndex < plotLine.Count)
                                    {
                                        // Values are written with StreamWriter's default number
                                        // formatting for the current culture.
                                        outputFile.Write(plotLine[rowIndex].X);
                                        outputFile.Write(",");
                                        outputFile.Write(plotLine[rowIndex].Y);
                                    }
                                    else
                                    {
                                        outputFile.Write(",");
                                    }
                                }
                            }
                            outputFile.WriteLine();
                        }

                    }

                    outputFile.Close();
                }
            }
        }

        /// <summary>
        /// Setting Checked raises checkBox_CheckedChanged for each box whose state actually
        /// changes.
        /// </summary>
        private void SetupForPrinting()
        {
            this.Visible = false;
            this.accelerationCheckBox.Checked = true;
            this.velocityCheckBox.Checked = true;
            this.positionCheckBox.Checked = true;
        }

        /// <summary>
        /// Adapts a single MoveData to the SequenceData interface so the form can plot it like a
        /// sequence; it holds only that profile.
        /// </summary>
        private class DummySequence : SequenceData
        {
            private MoveData profile;

            public DummySequence(MoveData profile)
                : base(profile.Name)
            {
                this.profile = profile;
            }

            public MoveData Profile
            {
                get
                {
                    return this.profile;
                }

                set
                {
                    this.profile = value;
                }
            }

            /// <summary>
            /// Ignores timeUnit and lets the profile generate its own samples with pointsPerMove
            /// points.
            /// </summary>
            public override MotorSizerPlotData GeneratePlot(int pointsPerMove, TimeUnit timeUnit)
            {
                return this.profile.GeneratePlot(pointsPerMove);
            }

            /// <summary>
            /// Adding or removing moves has no effect, so the wrapped sequence always contains just
            /// the one profile.
            /// </summary>
            public override void AddMove(MoveData moveData)
            {
 
            }

            public override void RemoveMove(MoveData moveData)
            {

            }

            /// <summary>
            /// Returns false for any motor passed in.
            /// </summary>
            public override bool ValidateMotor(MotorData motor)
            {
                return false;
            }
        }
    }
}
