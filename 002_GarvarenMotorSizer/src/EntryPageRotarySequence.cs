/*
 * Edits and prints one rotary movement sequence. ShowPage points the designer's BindingSource at
 * the tree node it is given, so the typed entry controls read and write that node's properties;
 * the cooling combo box is not bound and is synced by hand in both directions. HidePage drops the
 * node, and Print, which reads sequenceData throughout, must therefore run between ShowPage and
 * HidePage. Print lays out a landscape page from top to bottom: a footer reserved first, a header
 * with the sequence name and rotated move names, a summary of inputs, outputs and per-move values,
 * and finally the plot in whatever height remains.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

namespace Garvaren.MotorSizer {
    public partial class EntryPageRotarySequence : EntryPageBase {
        public EntryPageRotarySequence() {
            InitializeComponent();
            // The designer sets ValueMember to "Key" and DisplayMember to "Value", so this list
            // must hold key/value pairs whose keys are Cooling values. Assigning the source
            // selects an item, which can raise SelectedIndexChanged and write into the
            // designer-created sequenceData, before any node is shown.
            coolingComboBox.DataSource = Utilities.CoolingStringsNoCooling();
        }

        /// <summary>
        /// Cooling has no data binding, so this handler is the only path from the combo box to the
        /// data. The unboxing cast requires SelectedValue to be a Cooling.
        /// </summary>
        private void coolingComboBox_SelectedIndexChanged(object sender, System.EventArgs e) {
            sequenceData.Cooling = (Cooling)coolingComboBox.SelectedValue;
        }

        /// <summary>
        /// Any node that is not a RotarySequenceData throws ArgumentException and leaves the page
        /// as it was.
        /// </summary>
        public override void ShowPage(UltraTreeNode data) {
            if (data as RotarySequenceData != null) {
                sequenceData = (RotarySequenceData)data;
                bindingSource.DataSource = sequenceData;
                // Passing true also reports a metadata change, so every bound control re-reads its
                // value from the new object rather than keeping the previous node's values.
                bindingSource.ResetBindings(true);
                // Set after rebinding. This raises SelectedIndexChanged, which writes the same
                // value back into the new node.
                coolingComboBox.SelectedValue = sequenceData.Cooling;

                Dock = DockStyle.Fill;
                Show();
            } else {
                throw new ArgumentException("Argument data expects a SequenceData object.", "data");
            }
        }

        public override void HidePage() {
            sequenceData = null;
            Hide();
        }

        public override void Print(PrintPageEventArgs p) {
            // Builds a general numeric format from the precision setting. For example, a precision
            // of 4 gives "g4", so 1234.567 prints as 1235.
            string numberFormat = "g" + Properties.Settings.Default.Precision;

            p.PageSettings.Landscape = true;
            Graphics g = p.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            float pageBottom = p.MarginBounds.Height;
            float pageWidth = p.MarginBounds.Width;

            // This is the minimum header height. The name row and the rotated move names below can
            // only enlarge it.
            float header = 72;

            //footer
            string footerText = "Motor Sizer  -  Garvaren, Inc.";
            // Measured with the page width as the wrap limit, so the footer is drawn right-aligned
            // against the bottom-right corner.
            SizeF fSize = g.MeasureString(footerText, PrintConstants.FooterFont, Convert.ToInt32(pageWidth), StringFormat.GenericTypographic);
            // Rounds the footer height up so the footer rectangle and the reduced pageBottom use a
            // whole height.
            fSize.Height = (float)Math.Ceiling(fSize.Height);
            g.DrawString(footerText, PrintConstants.FooterFont, PrintConstants.TitleBrush, new RectangleF(new PointF(pageWidth - fSize.Width, pageBottom - fSize.Height), fSize), StringFormat.GenericTypographic);
            // From here on, pageBottom excludes the footer and its padding, so the table and plot stay
            // above it.
            pageBottom -= fSize.Height + PrintConstants.Padding;
            g.DrawRectangle(PrintConstants.TableOutsidePen, 0, 0, pageWidth, pageBottom);

            // summaryWidth is also an x position: half the page width, where the
            // right column starts. For pageWidth 1000 it is 500, and sequenceColumnWidth is 166.7, the
            // label band before the first move column.
            float summaryHeight = pageBottom / 3;
            float summaryWidth = pageWidth / 2;
            float sequenceColumnWidth = summaryWidth / 3;

            System.Collections.Generic.List<MoveData> moves = sequenceData.Moves;

            // Moves share the right two thirds of the right half of the page. For pageWidth 1000 with
            // 3 moves, each column is 500 * 2 / 3 / 3 = 111.1. With no moves this float division
            // gives infinity rather than throwing, and the value table is skipped below.
            float moveColumnWidth = summaryWidth * 2 / 3 / moves.Count;
            float moveNameHeight = 25;

            //name
            string rowName = "Sequence :";
            string rowValue = sequenceData.Name;
            // The label gets at most half the summary width. The value then wraps within whatever
            // width the label leaves.
            SizeF rowNameSize = MeasureString(rowName, summaryWidth / 2 - PrintConstants.Padding, PrintConstants.TitleFont, g);
            SizeF rowValueSize = MeasureString(rowValue, summaryWidth - rowNameSize.Width - PrintConstants.Padding * 2.0f, PrintConstants.TitleFont, g);

            DrawString(rowName, PrintConstants.Padding, 24, rowNameSize, PrintConstants.TitleFont, PrintConstants.TitleBrush, g);
            DrawString(rowValue, rowNameSize.Width + PrintConstants.Padding * 2.0f, 24, rowValueSize, PrintConstants.TitleFont, PrintConstants.TitleBrush, g);
            // For example, label and value heights of 20 and 45 give max(72, 40 + 45) = 85.
            header = Math.Max(header, 40 + Math.Max(rowNameSize.Height, rowValueSize.Height));

            // After rotating by -90 degrees, a world point (x, y) lands at device (y, -x). Text
            // drawn at x = -header + Padding therefore starts just above the header line and runs
            // upward, and its wrap width is measured against the header height.
            g.RotateTransform(-90);

            // Move columns start at two thirds of the width, after the label band. For pageWidth 1000
            // that is x = 666.7.
            float moveColumnLeft = summaryWidth * 4 / 3;
            foreach (RotaryMoveData rotaryMove in moves) {
                rowValue = rotaryMove.Name;
                // Widens the header in steps of 10 until the wrapped name's height (its horizontal
                // extent once rotated) fits the move column width. It stops early once the header
                // reaches two thirds of pageBottom, so the header cannot grow without limit.
                do {
                    rowValueSize = MeasureString(rowValue, header - PrintConstants.Padding * 2.0f, PrintConstants.TextFont, g);
                    if (rowValueSize.Height - PrintConstants.Padding * 2 > moveColumnWidth) {
                        header += 10;
                    }
                }
                while (rowValueSize.Height - PrintConstants.Padding * 2 > moveColumnWidth && header < pageBottom * 2 / 3);
                DrawString(rowValue, -header + PrintConstants.Padding, moveColumnLeft + PrintConstants.Padding, rowValueSize, PrintConstants.TextFont, PrintConstants.TextBrush, g);
                moveColumnLeft += moveColumnWidth;
            }
            // Undoes the rotation, so every later drawing call uses normal page coordinates again.
            g.RotateTransform(90);

            //Left column
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> sequenceProperties = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();

            sequenceProperties.Add(new System.Collections.Generic.KeyValuePair<string, string>("Motor", sequenceData.MotorData.MotorName));
            sequenceProperties.Add(new System.Collections.Generic.KeyValuePair<string, string>("Stage", sequenceData.MotorData.StageName));
            sequenceProperties.Add(new System.Collections.Generic.KeyValuePair<string, string>("Rolling Friction", sequenceData.RollingFriction.ToString(numberFormat)));
            sequenceProperties.Add(new System.Collections.Generic.KeyValuePair<string, string>("Ambient Temp.", sequenceData.AmbientTemperature.ToString(numberFormat)));
            sequenceProperties.Add(new System.Collections.Generic.KeyValuePair<string, string>("Mech. Efficiency", sequenceData.MechanicalEfficiency.ToString(numberFormat)));
            sequenceProperties.Add(new System.Collections.Generic.KeyValuePair<string, string>("Cooling", Utilities.CoolingString(sequenceData.Cooling)));
            if (sequenceData.StackedAxis != null) {
                sequenceProperties.Add(new System.Collections.Generic.KeyValuePair<string, string>("Stacked Axis", sequenceData.StackedAxis.Name));
                sequenceProperties.Add(new System.Collections.Generic.KeyValuePair<string, string>("Stacked Mass", sequenceData.StackedAxisMass.ToString(numberFormat)));
            }

            // The returned value is used as the bottom of the drawn list. A long list of inputs
            // can therefore push summaryHeight past its default of one third of the page.
            float row = DrawStringList(sequenceProperties, 0, header, summaryWidth / 4, summaryWidth / 2, pageBottom - moveNameHeight, false, PrintConstants.TextFont, PrintConstants.TextBrush, g);
            summaryHeight = Math.Max(summaryHeight, row);

            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> calculatedProperties = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
            calculatedProperties.Add(new System.Collections.Generic.KeyValuePair<string, string>("Total Seq. Time", sequenceData.TotalSequenceTime.ToString(numberFormat)));
            calculatedProperties.Add(new System.Collections.Generic.KeyValuePair<string, string>("Max Rotary Speed", sequenceData.MaximumRotarySpeed.ToString(numberFormat)));
            calculatedProperties.Add(new System.Collections.Generic.KeyValuePair<string, string>("Peak Acceleration", sequenceData.PeakAcceleration.ToString(numberFormat)));
            calculatedProperties.Add(new System.Collections.Generic.KeyValuePair<string, string>("Total RMS Torque", sequenceData.TotalRmsTorque.ToString(numberFormat)));
            calculatedProperties.Add(new System.Collections.Generic.KeyValuePair<string, string>("Peak Current", sequenceData.PeakCurrent.ToString(numberFormat)));
            calculatedProperties.Add(new System.Collections.Generic.KeyValuePair<string, string>("Cont. Current", sequenceData.RmsCurrent.ToString(numberFormat)));
            calculatedProperties.Add(new System.Collections.Generic.KeyValuePair<string, string>("Min Bus Voltage", sequenceData.MinimumBusVoltage.ToString(numberFormat)));
            calculatedProperties.Add(new System.Collections.Generic.KeyValuePair<string, string>("Final Coil Temp.", sequenceData.FinalCoilTemperature.ToString(numberFormat)));

            // Outputs start just right of the quarter-width divider drawn below, beside the inputs
            // and under the same header.
            row = DrawStringList(calculatedProperties, summaryWidth / 2 + PrintConstants.Padding, header, summaryWidth * 3 / 4, summaryWidth / 2, pageBottom - moveNameHeight, false, PrintConstants.TextFont, PrintConstants.TextBrush, g);
            summaryHeight = Math.Max(summaryHeight, row);

            //Right column
            if (moves.Count > 0) {
                float rowTop = header + PrintConstants.Padding;
                var moveType = typeof(RotaryMoveData);
                // Keys are looked up by reflection. If a key matches no RotaryMoveData property,
                // GetProperty returns null and the GetValue call below fails; the values are only
                // labels.
                System.Collections.Generic.KeyValuePair<string, string>[] propertyNames = new System.Collections.Generic.KeyValuePair<string, string>[]{
                    new System.Collections.Generic.KeyValuePair<string, string>("MaximumRotarySpeed", "Max Rotary Speed :"),
                    new System.Collections.Generic.KeyValuePair<string, string>("PeakOverallAcceleration", "Peak Acceleration :"),
                    new System.Collections.Generic.KeyValuePair<string, string>("TotalRmsTorque", "Total RMS Torque :")
                };
                foreach (var pair in propertyNames) {
                    rowValueSize = MeasureString(pair.Value, sequenceColumnWidth - PrintConstants.Padding * 2, PrintConstants.TextFont, g);
                    DrawString(pair.Value, summaryWidth + PrintConstants.Padding, rowTop, rowValueSize, PrintConstants.TextFont, PrintConstants.TextBrush, g);
                    float maxRowHeight = rowValueSize.Height;
                    var propertyInfo = moveType.GetProperty(pair.Key);
                    float columnLeft = summaryWidth * 4 / 3;
                    foreach (RotaryMoveData move in moves) {
                        // Reads each value by property name, so every key in propertyNames must
                        // name a RotaryMoveData property whose value is an
                        // IUnitableEmptiableWithEvents.
                        rowValue = ((IUnitableEmptiableWithEvents)propertyInfo.GetValue(move, null)).ToString(numberFormat);
                        rowValueSize = MeasureString(rowValue, moveColumnWidth - PrintConstants.Padding * 2, PrintConstants.TextFont, g);
                        DrawString(rowValue, columnLeft + PrintConstants.Padding, rowTop, rowValueSize, PrintConstants.TextFont, PrintConstants.TextBrush, g);
                        maxRowHeight = Math.Max(maxRowHeight, rowValueSize.Height);
                        columnLeft += moveColumnWidth;
                    }
                    // Each row advances by its tallest cell, so one wrapped value pushes every
                    // column in that row down.
                    rowTop += maxRowHeight + PrintConstants.Padding;
                }
                // The summary band ends at the bottom of the per-move table whenever that table is
                // taller than the input and output lists.
                summaryHeight = Math.Max(summaryHeight, rowTop);
            }

            // This line closes the summary band and marks the top edge of the plot.
            g.DrawLine(PrintConstants.TableOutsidePen, 0, summaryHeight, pageWidth, summaryHeight);
            g.DrawLine(PrintConstants.TableOutsidePen, summaryWidth, 0, summaryWidth, summaryHeight);

            g.DrawLine(PrintConstants.TablePen, 0, header, pageWidth, header);
            // Divides input labels from output labels within the left half, running from the
            // header line to the summary bottom.
            g.DrawLine(PrintConstants.TablePen, summaryWidth / 2, header, summaryWidth / 2, summaryHeight);

            // One separator is drawn at the left edge of each move column, from the page top so
            // the rotated names are boxed too. For pageWidth 1000 and 3 moves, they fall at 666.7,
            // 777.8 and 888.9.
            float separatorX = summaryWidth * 4 / 3;
            foreach (var move in moves) {
                g.DrawLine(PrintConstants.TablePen, separatorX, 0, separatorX, summaryHeight);
                separatorX += moveColumnWidth;
            }

            // The form is built only so its plot area can draw onto the printer graphics. It fills
            // the padded width and everything between the summary band and the reserved footer,
            // and is then disposed.
            PlotForm plotForm = new PlotForm(sequenceData, true);
            plotForm.PlotArea.Draw(g, Rectangle.Round(new RectangleF(PrintConstants.Padding, summaryHeight, pageWidth - PrintConstants.Padding * 2, pageBottom - summaryHeight)));
            plotForm.Dispose();
        }

        
    }
}
