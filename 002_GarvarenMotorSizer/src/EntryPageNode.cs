using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

namespace Garvaren.MotorSizer
{
    /// <summary>
    /// Entry page for profiles (linear, rotary and ball-screw moves) and for ball-screw sequences.
    /// The entries are built at ShowPage, one per quantity the node declares: inputs on the left,
    /// computed values on the right.
    /// </summary>
    public class EntryPageNode : EntryPageBase
    {
        #region Declarations

        private MotorSizerTreeNode nodeData;
        private BindingSource bindingSource = new BindingSource();
        // Labels, entries and choices made for the node shown; they are dropped at HidePage.
        private List<Control> nodeControls = new List<Control>();
        // The next free row of the input and the output column.
        private int[] rowTops = new int[2];

        #endregion

        #region Constructors

        public EntryPageNode()
        {
            nameTextBox.Location = new Point(320, 8);
            nameTextBox.Size = new Size(384, 20);
            commentsTextBox.Width = 584;
            Size = new Size(712, 512);
            // Column headings, placed as on the sequence pages.
            string[] headings = { "Inputs", "Outputs" };
            for (int column = 0; column < 2; column++)
            {
                Label label = new Label();
                label.AutoSize = true;
                label.Font = new Font(Font, FontStyle.Bold);
                label.Location = new Point(8 + column * 352, 48);
                label.Text = headings[column];
                Controls.Add(label);
            }
        }

        #endregion

        #region Event Handlers

        private void coolingComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue holds a Cooling key because ValueMember is "Key".
            BallScrewSequenceData sequenceData = nodeData as BallScrewSequenceData;
            if (sequenceData != null)
            {
                sequenceData.Cooling = (Cooling)((ComboBox)sender).SelectedValue;
            }
        }

        private void accelerationProfileComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem raises no change event of its own, so the binding would write the
            // choice only on validation; it is written at once instead.
            foreach (Binding binding in ((ComboBox)sender).DataBindings)
            {
                binding.WriteValue();
            }
        }

        private void moveCalculatorButton_Click(object sender, EventArgs e)
        {
            // The calculator writes the distance, the three phase times and the profile back on
            // OK, and every shown value is then reread from the move.
            using (MoveCalculator moveCalculator = new MoveCalculator((MoveData)nodeData))
            {
                if (moveCalculator.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (Control control in nodeControls)
                    {
                        foreach (Binding binding in control.DataBindings)
                        {
                            binding.ReadValue();
                        }
                    }
                }
            }
        }

        #endregion

        #region Functions

        public override void ShowPage(UltraTreeNode data)
        {
            // Only a move or a BallScrewSequenceData is accepted. Any other node, or null, throws
            // ArgumentException.
            if (!(data is MoveData || data is BallScrewSequenceData))
            {
                throw new ArgumentException("Argument data expects a MoveData or BallScrewSequenceData object.", "data");
            }
            // Shown before its controls are made: under Mono a combo made on a page that has never
            // been shown loses its bound choice.
            Dock = DockStyle.Fill;
            Show();
            clearNodeControls();
            nodeData = (MotorSizerTreeNode)data;
            // A new binding source for each node, so no binding of the last node's controls can
            // follow the change of data source.
            bindingSource = new BindingSource();
            bindingSource.DataSource = nodeData;
            nameTextBox.DataBindings.Add(new Binding("Text", bindingSource, "Name", true));
            commentsTextBox.DataBindings.Add(new Binding("Text", bindingSource, "Comment", true));
            typeLabel.Text = data is MoveData ? Regex.Replace(data.GetType().Name, "(?<=[a-z])(?=[A-Z])", " ").Replace("Move Data", "Profile") : "Ball Screw Movement Sequence";
            rowTops[0] = rowTops[1] = 72;

            // Walks the quantities as Utilities.ToXml does: only those the node's own type
            // declares. A value's UserEnterable decides its column and whether it can be typed in.
            foreach (PropertyInfo property in nodeData.GetType().GetProperties(
                BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (typeof(IUnitableEmptiableWithEvents).IsAssignableFrom(property.PropertyType))
                {
                    TypedEntryControl entry = new TypedEntryControl();
                    // As on the sequence pages, a negative is taken only where a value is signed:
                    // temperatures, the incline and thrusts. Computed values are never typed in.
                    entry.AllowNegatives = Regex.IsMatch(property.Name, "Temperature|Incline|Thrust");
                    entry.Size = new Size(176, 21);
                    entry.DataBindings.Add(new Binding("Value", bindingSource, property.Name, true));
                    addRow(((IUnitableEmptiableWithEvents)property.GetValue(nodeData, null)).UserEnterable ? 0 : 1,
                        Regex.Replace(property.Name, "(?<=[a-z])(?=[A-Z])", " "), entry);
                }
            }

            ComboBox comboBox = new ComboBox();
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Size = new Size(88, 21);
            if (nodeData is MoveData)
            {
                comboBox.DataSource = Enum.GetValues(typeof(AccelerationProfile));
                addRow(0, "Acceleration Profile", comboBox);
                comboBox.DataBindings.Add(new Binding("SelectedItem", bindingSource, "AccelerationProfile", true));
                comboBox.SelectedIndexChanged += new EventHandler(accelerationProfileComboBox_SelectedIndexChanged);
                // MoveCalculator handles every move that is not linear as rotary, so a ball-screw
                // profile gets no button.
                if (nodeData is LinearMoveData || nodeData is RotaryMoveData)
                {
                    Button button = new Button();
                    button.Size = new Size(120, 23);
                    button.Text = "Move Calculator...";
                    button.Click += new EventHandler(moveCalculatorButton_Click);
                    addRow(0, "", button);
                }
            }
            else
            {
                comboBox.DisplayMember = "Value";
                comboBox.ValueMember = "Key";
                comboBox.DataSource = Utilities.CoolingStringsNoCooling();
                addRow(0, "Cooling", comboBox);
                // The cooling combo is not data-bound, as on the rotary sequence page.
                comboBox.SelectedValue = ((BallScrewSequenceData)nodeData).Cooling;
                comboBox.SelectedIndexChanged += new EventHandler(coolingComboBox_SelectedIndexChanged);
            }

            commentsLabel.Top = commentsTextBox.Top = Math.Max(rowTops[0], rowTops[1]) + 8;
            commentsTextBox.TabIndex = Controls.Count;
            // Stretches the moved comments box as a resize would.
            OnResize(EventArgs.Empty);

        }

        public override void HidePage()
        {
            // Drops the node and its controls so the hidden page keeps nothing from the last node
            // it showed.
            clearNodeControls();
            nodeData = null;
            Hide();
        }

        /// <summary>
        /// Adds a row of a label and a control to the input (0) or output (1) column.
        /// </summary>
        private void addRow(int column, string text, Control control)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.BackColor = Color.Transparent;
            label.Location = new Point(8 + column * 352, rowTops[column] + 4);
            label.Text = text;
            control.Location = new Point(176 + column * 352, rowTops[column]);
            nodeControls.Add(label);
            nodeControls.Add(control);
            Controls.Add(label);
            Controls.Add(control);
            rowTops[column] += 24;
        }

        private void clearNodeControls()
        {
            // Under Mono a cleared binding stays hooked to its control's Validating and still
            // writes into its node until its binding source is suspended.
            bindingSource.SuspendBinding();
            nameTextBox.DataBindings.Clear();
            commentsTextBox.DataBindings.Clear();
            foreach (Control control in nodeControls)
            {
                control.DataBindings.Clear();
                // Unhooks the entry from the node's value before it is disposed.
                if (control is TypedEntryControl)
                {
                    ((TypedEntryControl)control).Value = null;
                }
                Controls.Remove(control);
                control.Dispose();
            }
            nodeControls.Clear();
        }

        #endregion
    }
}
