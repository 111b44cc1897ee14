/*
 * A WinForms user control that shows a unit-bearing value as a right-aligned text box, with either
 * a unit label or a unit drop-down beside it, and writes typed numbers back to that value. Values
 * come in through the Value setter and the value's ValueChanged event, and SetValue formats them
 * with the Precision setting. Typed text goes out through valueTextBox_Leave, which runs when
 * focus leaves the box, on Return, two seconds after the last key, or from EndEdit. While
 * programmedValueChanged is set, the control is writing the box itself, and valueTextBox_Leave
 * commits nothing. KeyUp checks every edit against a culture-built regex and reverts rejected text
 * to lastValue.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Globalization;
using System.ComponentModel;
using System.Drawing;

namespace Garvaren.MotorSizer
{
    public class TypedEntryControl : UserControl
    {
        public TypedEntryControl()
        {
            // The regex is static, so the first instance builds it from the culture current at
            // that moment, and later instances reuse it.
            if (reValidNumber == null)
            {
                SetRegEx();
            }
            InitializeComponent();
            // The handler is attached to the shared settings object, and Dispose detaches it so
            // the settings stop calling into a disposed control.
            Properties.Settings.Default.PropertyChanged += new PropertyChangedEventHandler(settings_PropertyChanged);
            // Until Value is set, the control has no unit parts showing and the box cannot be
            // edited.
            unitLabel.Visible = false;
            unitsComboBox.Visible = false;
            valueTextBox.ReadOnly = true;
        }

        private void settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change of Precision reformats the shown number with the new digit count.
            if (e.PropertyName == "Precision" && unitableValue != null)
            {
                SetValue(unitableValue.UserValue);
            }
        }

        [Browsable(true)]
        public IUnitableEmptiableWithEvents Value
        {
            get { return unitableValue; }
            set
            {
                if (unitableValue != null)
                {
                    // Detaching here stops changes on the old value from reaching this control.
                    unitableValue.ValueChanged -= new MethodInvoker(unitableValue_ValueChanged);
                }
                if (value != null)
                {
                    // This is computed before the assignment, so the unit list is rebuilt only for
                    // a first value or a different unit number.
                    bool unitChanged = unitableValue == null || unitableValue.Unit != value.Unit;
                    unitableValue = value;
                    unitableValue.ValueChanged += new MethodInvoker(unitableValue_ValueChanged);
                    valueTextBox.ReadOnly = !unitableValue.UserEnterable || makeReadOnly;
                    // The flag marks this as a programmed write so that a commit does not fire
                    // during it. A NaN leaves the box text as it was.
                    programmedValueChanged = true;
                    if (!Double.IsNaN(unitableValue.UserValue))
                    {
                        SetValue(unitableValue.UserValue);
                    }
                    programmedValueChanged = false;
                    if (unitChanged)
                    {
                        updateUnits();
                    }
                }
                else
                {
                    // Clearing the value hides both unit parts and locks the box.
                    unitableValue = null;
                    valueTextBox.ReadOnly = true;
                    updateUnits();
                }
            }
        }

        IUnitableEmptiableWithEvents unitableValue = null;

        bool updateValueWithUnits = true;
        public bool UpdateValueWithUnits
        {
            get
            {
                return updateValueWithUnits;
            }
            set
            {
                updateValueWithUnits = value;
            }
        }

        /// <summary>
        /// With no value, this reads as 0 and writes are ignored.
        /// </summary>
        public Double BaseValue
        {
            get
            {
                if (unitableValue != null)
                {
                    return unitableValue.UserBaseValue;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (unitableValue != null)
                {
                    unitableValue.UserBaseValue = value;
                }
            }
        }

        public Boolean ReadOnly
        {
            get
            {
                // This reflects the value's UserEnterable, not the text box, and is true when
                // there is no value.
                return unitableValue == null || !unitableValue.UserEnterable;
            }
            set
            {
                if (unitableValue != null)
                {
                    unitableValue.UserEnterable = !value;
                    // While MakeReadOnly is on, the box stays locked whatever is set here.
                    valueTextBox.ReadOnly = makeReadOnly ? true : value;
                }
            }
        }

        bool makeReadOnly = false;
        public Boolean MakeReadOnly
        {
            get
            {
                return makeReadOnly;
            }
            set
            {
                makeReadOnly = value;
                if (value)
                {
                    valueTextBox.ReadOnly = true;
                }
                else
                {
                    // Assigning ReadOnly to itself re-applies the value's own enterable state to
                    // the box. With no value, the setter does nothing and the box stays locked.
                    ReadOnly = ReadOnly;
                }
            }
        }

        bool makeUnitsReadOnly = false;
        /// <summary>
        /// updateUnits and SetValue read this to show a fixed label instead of the list. Setting it
        /// does not rebuild the units by itself.
        /// </summary>
        public Boolean MakeUnitsReadOnly
        {
            get
            {
                return makeUnitsReadOnly;
            }
            set
            {
                makeUnitsReadOnly = value;
            }
        }

        bool allowNegatives = false;
        /// <summary>
        /// This is checked only at commit. The regex still lets a sign through, so a negative entry
        /// is replaced at commit by the stored value.
        /// </summary>
        public Boolean AllowNegatives
        {
            get
            {
                return allowNegatives;
            }
            set
            {
                allowNegatives = value;
            }
        }

        /// <summary>
        /// Together with MouseUp, this tells a click from a drag selection.
        /// </summary>
        Point mouseDownLocation;
        bool programmedValueChanged = false;

        private void unitableValue_ValueChanged()
        {
            if (unitableValue != null)
            {
                programmedValueChanged = true;
                if (!Double.IsNaN(unitableValue.UserValue))
                {
                    SetValue(unitableValue.UserValue);
                }
                programmedValueChanged = false;
            }
        }

        /// <summary>
        /// Holds the last text the regex accepted, or the text SetValue wrote; a rejected keystroke
        /// restores it.
        /// </summary>
        string lastValue = "";
        /// <summary>
        /// Kept parallel to the combo items, so index i in both refers to the same unit.
        /// </summary>
        List<Enum> units = new List<Enum>();

        private void unitsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (unitableValue != null)
            {
                // The list index is mapped to its enum member, and that member is stored as its
                // integer.
                unitableValue.Unit = Convert.ToInt32(units[unitsComboBox.SelectedIndex]);
                if (!Double.IsNaN(unitableValue.UserValue))
                {
                    if (updateValueWithUnits)
                    {
                        programmedValueChanged = true;
                        SetValue(unitableValue.UserValue);
                        programmedValueChanged = false;
                    }
                    else
                    {
                        // Keeps the typed number and reinterprets it in the newly chosen unit. A box
                        // that shows no number, such as "Undefined", keeps the value.
                        Double typedValue;
                        if (Double.TryParse(valueTextBox.Text, out typedValue))
                        {
                            unitableValue.UserValue = typedValue;
                        }
                    }
                }
            }
        }

        private void valueTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key restarts the timer, so the commit comes 2000 ms after the last key. Return
            // commits at once.
            if (afterKeyPressTimer.Enabled)
            {
                afterKeyPressTimer.Stop();
            }
            if (e.KeyCode == Keys.Return)
            {
                valueTextBox_Leave(sender, e);
            }
            else
            {
                afterKeyPressTimer.Start();
            }
        }

        private void valueTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // With "." as separator and "-" as sign, "-1.5e3", " 12 ", "." and "" pass, while
            // "1.2.3" and "abc" fail and the text reverts.
            if (reValidNumber.IsMatch(valueTextBox.Text))
            {
                lastValue = valueTextBox.Text;
            }
            else
            {
                valueTextBox.Text = lastValue;
            }
        }

        private void valueTextBox_Leave(object sender, EventArgs e)
        {
            if (afterKeyPressTimer.Enabled)
            {
                afterKeyPressTimer.Stop();
            }
            // Nothing is committed during a programmed write, with no value, or when the value
            // does not accept entry.
            if (!programmedValueChanged && unitableValue != null && unitableValue.UserEnterable)
            {
                Double newValue;
                // Text such as "-" or "." passes the regex but fails TryParse, so it ends up here
                // and the stored value is shown again.
                if (Double.TryParse(valueTextBox.Text, out newValue) && (allowNegatives || newValue >= 0))
                {
                    if (unitableValue.Value != newValue)
                    {
                        unitableValue.UserValue = newValue;
                    }
                }
                else
                {
                    SetValue(unitableValue.UserValue);
                }
            }
        }

        private void valueTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            mouseDownLocation = e.Location;
        }

        private void valueTextBox_MouseUp(object sender, MouseEventArgs e)
        {
            // Movement under 5 pixels on both axes counts as a click. For example, down at (10,3)
            // and up at (13,5) differ by 3 and 2, so all text is selected and the next typing
            // replaces it.
            if (Math.Abs(e.Location.X - mouseDownLocation.X) < 5 && Math.Abs(e.Location.Y - mouseDownLocation.Y) < 5)
            {
                valueTextBox.SelectAll();
            }
        }

        private void afterKeyPressTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the tick fire once per pause in typing.
            afterKeyPressTimer.Stop();
            valueTextBox_Leave(sender, e);
        }

        private void updateUnits()
        {
            if (unitableValue != null)
            {
                var unitType = unitableValue.UnitType;
                // Both lists are cleared together so they stay parallel.
                unitsComboBox.Items.Clear();
                units.Clear();
                // A value of NoneUnit type shows no unit at all.
                if (unitType == typeof(NoneUnit))
                {
                    unitLabel.Visible = false;
                    unitsComboBox.Visible = false;
                    return;
                }
                string[] names = Enum.GetNames(unitType);
                // With a single unit or read-only units, a label shows the current unit's short
                // name.
                if (names.Length == 1 || makeUnitsReadOnly)
                {
                    unitLabel.Visible = true;
                    unitsComboBox.Visible = false;
                    unitLabel.Text = UnitConverter.GetNamesAttribute((Enum)Enum.Parse(unitType, Enum.GetName(unitType, unitableValue.Unit))).ShortName;
                }
                else
                {
                    unitLabel.Visible = false;
                    unitsComboBox.Visible = true;
                    foreach (string name in names)
                    {
                        unitsComboBox.Items.Add(UnitConverter.GetNamesAttribute((Enum)Enum.Parse(unitType, name)).ShortName);
                        units.Add((Enum)Enum.Parse(unitType, name));
                    }
                    // The combo was emptied, so this selection raises SelectedIndexChanged, which
                    // writes the unit back and may reformat the number.
                    unitsComboBox.SelectedIndex = units.IndexOf((Enum)Enum.ToObject(unitType, unitableValue.Unit));
                }
            }
            else
            {
                unitLabel.Visible = false;
                unitsComboBox.Visible = false;
            }
        }

        public void SetUnitSystem(UnitSystem unitSystem)
        {
            if (unitableValue != null)
            {
                // Nothing changes when the value already uses the system's default unit.
                int defaultUnit = UnitConverter.DefaultUnit(unitableValue.UnitType, unitSystem);
                if (unitableValue.Unit != defaultUnit)
                {
                    unitableValue.Unit = defaultUnit;
                    // A change of unit system converts the shown number even where a unit picked
                    // in the list keeps the typed number.
                    bool updateValue = updateValueWithUnits;
                    updateValueWithUnits = true;
                    updateUnits();
                    updateValueWithUnits = updateValue;
                }
            }
        }


        /// <summary>
        /// Set when formatting threw, so that the next SetValue re-reads the binding first.
        /// </summary>
        bool overflow = false;
        private void SetValue(Double value)
        {
            try
            {
                // After a failed format, the first data binding, where there is one, is re-read
                // before formatting again.
                if (overflow)
                {
                    overflow = false;
                    if (valueTextBox.DataBindings.Count > 0)
                    {
                        valueTextBox.DataBindings[0].ReadValue();
                    }
                }
                if (Double.IsInfinity(value))
                {
                    // Infinities are shown as "Undefined". TryParse fails on that text, so a
                    // commit restores the stored value.
                    valueTextBox.Text = "Undefined";
                }
                else
                {
                    // With Precision 4, 1234.567 formats as "1235" and 12345.6 as "1.235E+04". The
                    // regex accepts both forms.
                    valueTextBox.Text = value.ToString("g" + Properties.Settings.Default.Precision);
                    if (makeUnitsReadOnly)
                    {
                        // With read-only units, the label is refreshed on each value so it names
                        // the value's current unit.
                        unitLabel.Text = UnitConverter.GetNamesAttribute((Enum)Enum.Parse(unitableValue.UnitType, Enum.GetName(unitableValue.UnitType, unitableValue.Unit))).ShortName;
                    }
                }
            }
            catch
            {
                valueTextBox.Text = "#Overflow#";
                overflow = true;
            }
            // Updating this makes KeyUp revert to whatever was just shown.
            lastValue = valueTextBox.Text;
        }
        static private Regex reValidNumber;
        private void SetRegEx()
        {
            NumberFormatInfo numberFormat = CultureInfo.CurrentCulture.NumberFormat;
            // The culture's sign and decimal separator are escaped into the pattern. It allows
            // spaces at the ends and around the exponent letter, and ExplicitCapture keeps the
            // groups from capturing.
            reValidNumber = new Regex(@"^ *(\+|\" + numberFormat.NegativeSign + @")?[0-9]*(\" + numberFormat.NumberDecimalSeparator + @"[0-9]*)?( ?(e|E) ?(\+|\" + numberFormat.NegativeSign + @")?[0-9]+)? *$", RegexOptions.Compiled | RegexOptions.ExplicitCapture);
        }


        public void EndEdit()
        {
            // This commits typed text that has not been committed yet, for example before the
            // value is read while focus is still in the box.
            valueTextBox_Leave(null, null);
        }

        private IContainer components = null;
        private ComboBox unitsComboBox;
        private TextBox valueTextBox;
        private Label unitLabel;
        private Timer afterKeyPressTimer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                // This detaches the handler attached in the constructor.
                Properties.Settings.Default.PropertyChanged -= new PropertyChangedEventHandler(settings_PropertyChanged);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The box sits at x 0, with the combo and the label sharing the right half of a 176-by-21
        /// control. DropDownList lets only listed units be picked, and the 2000 ms interval sets
        /// the typing pause before a commit.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.unitsComboBox = new ComboBox();
            this.unitLabel = new Label();
            this.valueTextBox = new TextBox();
            this.afterKeyPressTimer = new Timer(this.components);
            this.SuspendLayout();
            // 
            // unitsComboBox
            // 
            this.unitsComboBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.unitsComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.unitsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.unitsComboBox.FormattingEnabled = true;
            this.unitsComboBox.Items.AddRange(new object[] { "unit" });
            this.unitsComboBox.Location = new Point(88, 0);
            this.unitsComboBox.Name = "unitsComboBox";
            this.unitsComboBox.Size = new Size(88, 21);
            this.unitsComboBox.TabIndex = 1;
            this.unitsComboBox.SelectedIndexChanged += new EventHandler(this.unitsComboBox_SelectedIndexChanged);
            // 
            // unitLabel
            // 
            this.unitLabel.AutoSize = true;
            this.unitLabel.Location = new Point(90, 4);
            this.unitLabel.Name = "unitLabel";
            this.unitLabel.Size = new Size(24, 13);
            this.unitLabel.TabIndex = 2;
            this.unitLabel.Text = "unit";
            this.unitLabel.Visible = false;
            // 
            // valueTextBox
            // 
            this.valueTextBox.Location = new Point(0, 0);
            this.valueTextBox.Name = "valueTextBox";
            this.valueTextBox.Size = new Size(88, 20);
            this.valueTextBox.TabIndex = 0;
            this.valueTextBox.TextAlign = HorizontalAlignment.Right;
            this.valueTextBox.Leave += new EventHandler(this.valueTextBox_Leave);
            this.valueTextBox.KeyUp += new KeyEventHandler(this.valueTextBox_KeyUp);
            this.valueTextBox.KeyDown += new KeyEventHandler(this.valueTextBox_KeyDown);
            this.valueTextBox.MouseDown += new MouseEventHandler(this.valueTextBox_MouseDown);
            this.valueTextBox.MouseUp += new MouseEventHandler(this.valueTextBox_MouseUp);
            // 
            // afterKeyPressTimer
            // 
            this.afterKeyPressTimer.Interval = 2000;
            this.afterKeyPressTimer.Tick += new EventHandler(this.afterKeyPressTimer_Tick);
            // 
            // TypedEntryControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.unitLabel);
            this.Controls.Add(this.unitsComboBox);
            this.Controls.Add(this.valueTextBox);
            this.Name = "TypedEntryControl";
            this.Size = new Size(176, 21);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
