/*
 * Dialog that solves a point-to-point move: of move distance, peak speed, peak acceleration and
 * move time, the radio buttons pick one to calculate from the other three, and the acceleration,
 * traverse and deceleration times follow from them. The constructor loads a linear or rotary move
 * into the entry controls and then attaches change handlers. Every edit, radio change or profile
 * change runs Calculate. Calculate detaches those handlers while it writes results, so its own
 * writes do not call it again. OK copies the profile, distance and the three phase times back into
 * the move.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Garvaren.MotorSizer
{
	public class MoveCalculator : System.Windows.Forms.Form
	{
		private TypedEntryControl distanceEntry;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private TypedEntryControl velocityEntry;
		private System.Windows.Forms.Label label3;
		private TypedEntryControl accelerationEntry;
		private System.Windows.Forms.Label label4;
		private TypedEntryControl timeEntry;
		private System.Windows.Forms.Label label5;
		private TypedEntryControl accelerationTimeEntry;
		private System.Windows.Forms.Label label6;
		private TypedEntryControl traverseTimeEntry;
		private System.Windows.Forms.Label label7;
		private TypedEntryControl decelerationTimeEntry;
		private System.Windows.Forms.RadioButton distanceRadioButton;
		private System.Windows.Forms.RadioButton velocityRadioButton;
		private System.Windows.Forms.RadioButton accelerationRadioButton;
		private System.Windows.Forms.RadioButton timeRadioButton;
		private System.Windows.Forms.Label label8;

		/// <summary>
		/// True while the four input handlers are attached; SuppressEvents and ResumeEvents check
		/// it so a handler is never added twice or removed when absent.
		/// </summary>
		private bool eventsReady;
		private System.Windows.Forms.Label label9;
		private TypedEntryControl totalMoveDistanceEntry;
		private System.Windows.Forms.GroupBox outputGroupBox;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox accelerationTypeComboBox;
		private ErrorProvider errorProvider;

		/// <summary>
		/// The move being edited; its MovementType alone decides whether it is read and written as
		/// LinearMoveData or RotaryMoveData.
		/// </summary>
		private MoveData move;

		public MoveCalculator(MoveData move)
		{
			this.move = move;

			InitializeComponent();

			// Runs after InitializeComponent because it fills the controls that call creates.
			InitializeTypedControls();
		}

		public MoveData MoveData
		{
			get { return move; }
			set { move = value; }
		}

		/// <summary>
		/// Shared by the four radio buttons and, once InitializeTypedControls has run, the profile
		/// list. The checked quantity's entry becomes read-only as Calculate's output, and passing
		/// null means no entry is marked in error.
		/// </summary>
		private void entryRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			distanceEntry.MakeReadOnly = distanceRadioButton.Checked;
			velocityEntry.MakeReadOnly = velocityRadioButton.Checked;
			accelerationEntry.MakeReadOnly = accelerationRadioButton.Checked;
			timeEntry.MakeReadOnly = timeRadioButton.Checked;

			Calculate(null);
		}

		/// <summary>
		/// Each of the four input handlers passes its own entry, so an invalid result marks the
		/// field the user just edited.
		/// </summary>
		private void distanceEntry_ValueChanged()
		{
			Calculate(distanceEntry);
		}

		private void velocityEntry_ValueChanged()
		{
			Calculate(velocityEntry);
		}

		private void accelerationEntry_ValueChanged()
		{
			Calculate(accelerationEntry);
		}

		private void timeEntry_ValueChanged()
		{
			Calculate(timeEntry);
		}

		/// <summary>
		/// Writes back only the profile, total distance and the three phase times; the button's
		/// DialogResult then closes the dialog when it is shown modally.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			if (move.MovementType == MovementType.Linear)
			{
				LinearMoveData linMove = move as LinearMoveData;

				linMove.AccelerationProfile = (AccelerationProfile)accelerationTypeComboBox.SelectedItem;
				linMove.TravelLength.BaseValue = totalMoveDistanceEntry.BaseValue;
				linMove.AccelerationTime.BaseValue = accelerationTimeEntry.BaseValue;
				linMove.TraverseTime.BaseValue = traverseTimeEntry.BaseValue;
				linMove.DecelerationTime.BaseValue = decelerationTimeEntry.BaseValue;
			}
			else
			{
				RotaryMoveData rotMove = move as RotaryMoveData;

				rotMove.AccelerationProfile = (AccelerationProfile)accelerationTypeComboBox.SelectedItem;
				rotMove.TravelLength.BaseValue = totalMoveDistanceEntry.BaseValue;
				rotMove.AccelerationTime.BaseValue = accelerationTimeEntry.BaseValue;
				rotMove.TraverseTime.BaseValue = traverseTimeEntry.BaseValue;
				rotMove.DecelerationTime.BaseValue = decelerationTimeEntry.BaseValue;
			}
		}

		private void InitializeTypedControls()
		{
			// The list is filled before the move's profile is selected, and its change handler is
			// attached only at the end, so filling it starts no calculation on half-filled
			// entries.
			accelerationTypeComboBox.DataSource = Enum.GetValues(typeof(AccelerationProfile));

			if (move.MovementType == MovementType.Linear)
			{
				LinearMoveData linMove = move as LinearMoveData;

				accelerationTypeComboBox.SelectedItem = linMove.AccelerationProfile;

				distanceEntry.Value = new UnitableEmptiableWithEvents<LengthUnit>(linMove.TravelLength);
				velocityEntry.Value = new UnitableEmptiableWithEvents<SpeedUnit>(linMove.MaximumLinearSpeed);
				accelerationEntry.Value = new UnitableEmptiableWithEvents<AccelerationUnit>(linMove.PeakAcceleration);
				timeEntry.Value = new UnitableEmptiableWithEvents<TimeUnit>(linMove.TotalMoveTime);
				// The calculator's move time excludes dwell, so dwell is taken off the move's
				// total; a total of 3.5 with dwell 0.5 shows 3.
				timeEntry.BaseValue -= linMove.DwellTime.BaseValue;

				totalMoveDistanceEntry.Value = new UnitableEmptiableWithEvents<LengthUnit>(linMove.TravelLength);
				accelerationTimeEntry.Value = new UnitableEmptiableWithEvents<TimeUnit>(linMove.AccelerationTime);
				traverseTimeEntry.Value = new UnitableEmptiableWithEvents<TimeUnit>(linMove.TraverseTime);
				decelerationTimeEntry.Value = new UnitableEmptiableWithEvents<TimeUnit>(linMove.DecelerationTime);
			}
			else
			{
				
				RotaryMoveData rotMove = move as RotaryMoveData;

				accelerationTypeComboBox.SelectedItem = rotMove.AccelerationProfile;

				// Same layout as the linear branch, with angular units in place of length units.
				distanceEntry.Value = new UnitableEmptiableWithEvents<AngleUnit>(rotMove.TravelLength);
				velocityEntry.Value = new UnitableEmptiableWithEvents<AngularSpeedUnit>(rotMove.MaximumRotarySpeed);
				accelerationEntry.Value = new UnitableEmptiableWithEvents<AngularAccelerationUnit>(rotMove.PeakAcceleration);
				timeEntry.Value = new UnitableEmptiableWithEvents<TimeUnit>(rotMove.TotalMoveTime);
				timeEntry.BaseValue -= rotMove.DwellTime.BaseValue;

				totalMoveDistanceEntry.Value = new UnitableEmptiableWithEvents<AngleUnit>(rotMove.TravelLength);
				accelerationTimeEntry.Value = new UnitableEmptiableWithEvents<TimeUnit>(rotMove.AccelerationTime);
				traverseTimeEntry.Value = new UnitableEmptiableWithEvents<TimeUnit>(rotMove.TraverseTime);
				decelerationTimeEntry.Value = new UnitableEmptiableWithEvents<TimeUnit>(rotMove.DecelerationTime);
			}

			distanceEntry.ReadOnly = false;
			distanceEntry.UpdateValueWithUnits = false;

			velocityEntry.ReadOnly = false;
			velocityEntry.UpdateValueWithUnits = false;

			accelerationEntry.ReadOnly = false;
			accelerationEntry.UpdateValueWithUnits = false;

			timeEntry.ReadOnly = false;
			timeEntry.UpdateValueWithUnits = false;

			// The handlers go on the Value objects just assigned, so this must follow those
			// assignments.
			ResumeEvents();
			// A change of profile recalculates as a change of the quantity to calculate does.
			accelerationTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.entryRadioButton_CheckedChanged);
		}

		/// <summary>
		/// Solves for the checked quantity, derives the phase times and checks the result;
		/// whatChanged names the entry to flag on failure, or is null to flag none.
		/// </summary>
		private void Calculate(TypedEntryControl whatChanged)
		{
			// Without this, each write below would raise ValueChanged and reenter Calculate.
			SuppressEvents();
			errorProvider.SetError(distanceEntry, "");
			errorProvider.SetError(velocityEntry, "");
			errorProvider.SetError(accelerationEntry, "");
			errorProvider.SetError(timeEntry, "");
			okButton.Enabled = true;

			// k sets each ramp time as k*v/(2a): with v=1 and a=2, the value 2 (any profile not
			// listed) gives 0.5, Triangular gives 1 and Sinusoidal gives π/4.
			double accelCountConstant;
			switch ((AccelerationProfile)accelerationTypeComboBox.SelectedValue)
			{
				case AccelerationProfile.Triangular: accelCountConstant = 4; break;
				case AccelerationProfile.Sinusoidal: accelCountConstant = Math.PI; break;
				default: accelCountConstant = 2; break;
			}

			if (distanceRadioButton.Checked)
			{
				// d = v*(t - ta) with ta = k*v/(2a): v=1, a=2, t=3, k=2 give ta=0.5 and d=2.5.
				distanceEntry.BaseValue = velocityEntry.BaseValue * (timeEntry.BaseValue - accelCountConstant * velocityEntry.BaseValue / 2 / accelerationEntry.BaseValue);
			}
			else if (velocityRadioButton.Checked)
			{
				// The smaller root of d = v*(t - k*v/(2a)). Example: d=2.5, a=2, t=3, k=2 gives v=1.
				// Where t² < 2kd/a no speed fits, and v is NaN.
				velocityEntry.BaseValue = accelerationEntry.BaseValue * (timeEntry.BaseValue - Math.Sqrt(timeEntry.BaseValue * timeEntry.BaseValue - 2 * accelCountConstant * distanceEntry.BaseValue / accelerationEntry.BaseValue)) / accelCountConstant;
			}
			else if (accelerationRadioButton.Checked)
			{
				// The same relation solved for a: with d=2.5, v=1, t=3 and k=2, t - d/v = 0.5 and
				// a = 1/0.5 = 2.
				accelerationEntry.BaseValue = accelCountConstant * velocityEntry.BaseValue / 2 / (timeEntry.BaseValue - distanceEntry.BaseValue / velocityEntry.BaseValue);
			}

			// Derived outputs come after the solve so they use its result; acceleration and
			// deceleration share one time, hence the chained assignment.
			totalMoveDistanceEntry.BaseValue = distanceEntry.BaseValue;
			accelerationTimeEntry.BaseValue = decelerationTimeEntry.BaseValue = accelCountConstant * velocityEntry.BaseValue / 2 / accelerationEntry.BaseValue;
			// Traverse is d/v less one ramp time: d=2.5, v=1 and ta=0.5 give 2.
			traverseTimeEntry.BaseValue = distanceEntry.BaseValue / velocityEntry.BaseValue - accelerationTimeEntry.BaseValue;
			// Time is solved last because it needs traverse: 2*0.5 + 2 = 3, matching the example
			// above.
			if (timeRadioButton.Checked)
			{
				timeEntry.BaseValue = (2 * accelerationTimeEntry.BaseValue + traverseTimeEntry.BaseValue);
			}

			// A negative traverse means peak speed cannot be reached within the distance, and a
			// NaN one that no speed fits; either way OK stays disabled until the inputs change.
			if (!(traverseTimeEntry.BaseValue >= 0))
			{
				// A null whatChanged, from a radio or profile change, disables OK without marking
				// any entry.
				if (whatChanged != null)
				{
					errorProvider.SetError(whatChanged, "Error: invalid value (traverse time cannot be less than zero)");
				}
				okButton.Enabled = false;
			}
			ResumeEvents();
		}

		private void SuppressEvents()
		{
			if (eventsReady)
			{
				// Detaching works with new delegates because delegate equality compares target and
				// method.
				distanceEntry.Value.ValueChanged -= new System.Windows.Forms.MethodInvoker(this.distanceEntry_ValueChanged);
				velocityEntry.Value.ValueChanged -= new System.Windows.Forms.MethodInvoker(this.velocityEntry_ValueChanged);
				accelerationEntry.Value.ValueChanged -= new System.Windows.Forms.MethodInvoker(this.accelerationEntry_ValueChanged);
				timeEntry.Value.ValueChanged -= new System.Windows.Forms.MethodInvoker(this.timeEntry_ValueChanged);
				eventsReady = false;
			}
		}

		private void ResumeEvents()
		{
			if (!eventsReady)
			{
				distanceEntry.Value.ValueChanged += new System.Windows.Forms.MethodInvoker(this.distanceEntry_ValueChanged);
				velocityEntry.Value.ValueChanged += new System.Windows.Forms.MethodInvoker(this.velocityEntry_ValueChanged);
				accelerationEntry.Value.ValueChanged += new System.Windows.Forms.MethodInvoker(this.accelerationEntry_ValueChanged);
				timeEntry.Value.ValueChanged += new System.Windows.Forms.MethodInvoker(this.timeEntry_ValueChanged);
				eventsReady = true;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The error provider was created with components, so disposing the container
				// releases it too.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.distanceRadioButton = new System.Windows.Forms.RadioButton();
			this.velocityRadioButton = new System.Windows.Forms.RadioButton();
			this.accelerationRadioButton = new System.Windows.Forms.RadioButton();
			this.timeRadioButton = new System.Windows.Forms.RadioButton();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.outputGroupBox = new System.Windows.Forms.GroupBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.label10 = new System.Windows.Forms.Label();
			this.accelerationTypeComboBox = new System.Windows.Forms.ComboBox();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.decelerationTimeEntry = new Garvaren.MotorSizer.TypedEntryControl();
			this.accelerationTimeEntry = new Garvaren.MotorSizer.TypedEntryControl();
			this.traverseTimeEntry = new Garvaren.MotorSizer.TypedEntryControl();
			this.totalMoveDistanceEntry = new Garvaren.MotorSizer.TypedEntryControl();
			this.timeEntry = new Garvaren.MotorSizer.TypedEntryControl();
			this.accelerationEntry = new Garvaren.MotorSizer.TypedEntryControl();
			this.velocityEntry = new Garvaren.MotorSizer.TypedEntryControl();
			this.distanceEntry = new Garvaren.MotorSizer.TypedEntryControl();
			this.outputGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(32, 100);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(79, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Move Distance";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(32, 124);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Peak Velocity";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(32, 148);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(94, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "Peak Acceleration";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(32, 172);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(60, 13);
			this.label4.TabIndex = 7;
			this.label4.Text = "Move Time";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(16, 44);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(63, 13);
			this.label5.TabIndex = 9;
			this.label5.Text = "Accel. Time";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(16, 68);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(75, 13);
			this.label6.TabIndex = 11;
			this.label6.Text = "Traverse Time";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(16, 92);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 13);
			this.label7.TabIndex = 13;
			this.label7.Text = "Decel. Time";
			// 
			// distanceRadioButton
			// 
			this.distanceRadioButton.AutoSize = true;
			this.distanceRadioButton.Location = new System.Drawing.Point(16, 100);
			this.distanceRadioButton.Name = "distanceRadioButton";
			this.distanceRadioButton.Size = new System.Drawing.Size(14, 13);
			this.distanceRadioButton.TabIndex = 14;
			this.distanceRadioButton.TabStop = true;
			this.distanceRadioButton.UseVisualStyleBackColor = true;
			this.distanceRadioButton.CheckedChanged += new System.EventHandler(this.entryRadioButton_CheckedChanged);
			// 
			// velocityRadioButton
			// 
			this.velocityRadioButton.AutoSize = true;
			this.velocityRadioButton.Location = new System.Drawing.Point(16, 124);
			this.velocityRadioButton.Name = "velocityRadioButton";
			this.velocityRadioButton.Size = new System.Drawing.Size(14, 13);
			this.velocityRadioButton.TabIndex = 15;
			this.velocityRadioButton.TabStop = true;
			this.velocityRadioButton.UseVisualStyleBackColor = true;
			this.velocityRadioButton.CheckedChanged += new System.EventHandler(this.entryRadioButton_CheckedChanged);
			// 
			// accelerationRadioButton
			// 
			this.accelerationRadioButton.AutoSize = true;
			this.accelerationRadioButton.Location = new System.Drawing.Point(16, 148);
			this.accelerationRadioButton.Name = "accelerationRadioButton";
			this.accelerationRadioButton.Size = new System.Drawing.Size(14, 13);
			this.accelerationRadioButton.TabIndex = 16;
			this.accelerationRadioButton.TabStop = true;
			this.accelerationRadioButton.UseVisualStyleBackColor = true;
			this.accelerationRadioButton.CheckedChanged += new System.EventHandler(this.entryRadioButton_CheckedChanged);
			// 
			// timeRadioButton
			// 
			this.timeRadioButton.AutoSize = true;
			this.timeRadioButton.Checked = true;
			this.timeRadioButton.Location = new System.Drawing.Point(16, 172);
			this.timeRadioButton.Name = "timeRadioButton";
			this.timeRadioButton.Size = new System.Drawing.Size(14, 13);
			this.timeRadioButton.TabIndex = 17;
			this.timeRadioButton.TabStop = true;
			this.timeRadioButton.UseVisualStyleBackColor = true;
			this.timeRadioButton.CheckedChanged += new System.EventHandler(this.entryRadioButton_CheckedChanged);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 56);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(304, 32);
			this.label8.TabIndex = 18;
			this.label8.Text = "Enter three of the following four values:\r\n(use the radio buttons to select which" +
				" one will be calculated)";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(16, 20);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(106, 13);
			this.label9.TabIndex = 20;
			this.label9.Text = "Total Move Distance";
			// 
			// outputGroupBox
			// 
			this.outputGroupBox.Controls.Add(this.decelerationTimeEntry);
			this.outputGroupBox.Controls.Add(this.accelerationTimeEntry);
			this.outputGroupBox.Controls.Add(this.label5);
			this.outputGroupBox.Controls.Add(this.label9);
			this.outputGroupBox.Controls.Add(this.traverseTimeEntry);
			this.outputGroupBox.Controls.Add(this.totalMoveDistanceEntry);
			this.outputGroupBox.Controls.Add(this.label6);
			this.outputGroupBox.Controls.Add(this.label7);
			this.outputGroupBox.Location = new System.Drawing.Point(16, 208);
			this.outputGroupBox.Name = "outputGroupBox";
			this.outputGroupBox.Size = new System.Drawing.Size(312, 120);
			this.outputGroupBox.TabIndex = 23;
			this.outputGroupBox.TabStop = false;
			this.outputGroupBox.Text = "Outputs";
			// 
			// okButton
			// 
			this.okButton.BackColor = System.Drawing.SystemColors.Control;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(176, 338);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(72, 23);
			this.okButton.TabIndex = 86;
			this.okButton.Text = "Ok";
			this.okButton.UseVisualStyleBackColor = false;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.BackColor = System.Drawing.SystemColors.Control;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(256, 338);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(72, 23);
			this.cancelButton.TabIndex = 87;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = false;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(16, 20);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(93, 13);
			this.label10.TabIndex = 89;
			this.label10.Text = "Acceleration Type";
			// 
			// accelerationTypeComboBox
			// 
			this.accelerationTypeComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.accelerationTypeComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.accelerationTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.accelerationTypeComboBox.FormattingEnabled = true;
			this.accelerationTypeComboBox.Location = new System.Drawing.Point(144, 16);
			this.accelerationTypeComboBox.Name = "accelerationTypeComboBox";
			this.accelerationTypeComboBox.Size = new System.Drawing.Size(176, 21);
			this.accelerationTypeComboBox.TabIndex = 90;
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// decelerationTimeEntry
			// 
			this.decelerationTimeEntry.BaseValue = 0;
			this.decelerationTimeEntry.Location = new System.Drawing.Point(128, 88);
			this.decelerationTimeEntry.MakeReadOnly = true;
			this.decelerationTimeEntry.Name = "decelerationTimeEntry";
			this.decelerationTimeEntry.ReadOnly = true;
			this.decelerationTimeEntry.Size = new System.Drawing.Size(176, 21);
			this.decelerationTimeEntry.TabIndex = 12;
			this.decelerationTimeEntry.UpdateValueWithUnits = true;
			this.decelerationTimeEntry.Value = null;
			// 
			// accelerationTimeEntry
			// 
			this.accelerationTimeEntry.BaseValue = 0;
			this.accelerationTimeEntry.Location = new System.Drawing.Point(128, 40);
			this.accelerationTimeEntry.MakeReadOnly = true;
			this.accelerationTimeEntry.Name = "accelerationTimeEntry";
			this.accelerationTimeEntry.ReadOnly = true;
			this.accelerationTimeEntry.Size = new System.Drawing.Size(176, 21);
			this.accelerationTimeEntry.TabIndex = 8;
			this.accelerationTimeEntry.UpdateValueWithUnits = true;
			this.accelerationTimeEntry.Value = null;
			// 
			// traverseTimeEntry
			// 
			this.traverseTimeEntry.BaseValue = 0;
			this.traverseTimeEntry.Location = new System.Drawing.Point(128, 64);
			this.traverseTimeEntry.MakeReadOnly = true;
			this.traverseTimeEntry.Name = "traverseTimeEntry";
			this.traverseTimeEntry.ReadOnly = true;
			this.traverseTimeEntry.Size = new System.Drawing.Size(176, 21);
			this.traverseTimeEntry.TabIndex = 10;
			this.traverseTimeEntry.UpdateValueWithUnits = true;
			this.traverseTimeEntry.Value = null;
			// 
			// totalMoveDistanceEntry
			// 
			this.totalMoveDistanceEntry.BaseValue = 0;
			this.totalMoveDistanceEntry.Location = new System.Drawing.Point(128, 16);
			this.totalMoveDistanceEntry.MakeReadOnly = true;
			this.totalMoveDistanceEntry.Name = "totalMoveDistanceEntry";
			this.totalMoveDistanceEntry.ReadOnly = true;
			this.totalMoveDistanceEntry.Size = new System.Drawing.Size(176, 21);
			this.totalMoveDistanceEntry.TabIndex = 19;
			this.totalMoveDistanceEntry.UpdateValueWithUnits = true;
			this.totalMoveDistanceEntry.Value = null;
			// 
			// timeEntry
			// 
			this.timeEntry.BaseValue = 0;
			this.timeEntry.Location = new System.Drawing.Point(144, 168);
			this.timeEntry.MakeReadOnly = true;
			this.timeEntry.Name = "timeEntry";
			this.timeEntry.ReadOnly = true;
			this.timeEntry.Size = new System.Drawing.Size(176, 21);
			this.timeEntry.TabIndex = 6;
			this.timeEntry.UpdateValueWithUnits = true;
			this.timeEntry.Value = null;
			// 
			// accelerationEntry
			// 
			this.accelerationEntry.BaseValue = 0;
			this.accelerationEntry.Location = new System.Drawing.Point(144, 144);
			this.accelerationEntry.MakeReadOnly = false;
			this.accelerationEntry.Name = "accelerationEntry";
			this.accelerationEntry.ReadOnly = true;
			this.accelerationEntry.Size = new System.Drawing.Size(176, 21);
			this.accelerationEntry.TabIndex = 4;
			this.accelerationEntry.UpdateValueWithUnits = true;
			this.accelerationEntry.Value = null;
			// 
			// velocityEntry
			// 
			this.velocityEntry.BaseValue = 0;
			this.velocityEntry.Location = new System.Drawing.Point(144, 120);
			this.velocityEntry.MakeReadOnly = false;
			this.velocityEntry.Name = "velocityEntry";
			this.velocityEntry.ReadOnly = true;
			this.velocityEntry.Size = new System.Drawing.Size(176, 21);
			this.velocityEntry.TabIndex = 2;
			this.velocityEntry.UpdateValueWithUnits = true;
			this.velocityEntry.Value = null;
			// 
			// distanceEntry
			// 
			this.distanceEntry.BaseValue = 0;
			this.distanceEntry.Location = new System.Drawing.Point(144, 96);
			this.distanceEntry.MakeReadOnly = false;
			this.distanceEntry.Name = "distanceEntry";
			this.distanceEntry.ReadOnly = true;
			this.distanceEntry.Size = new System.Drawing.Size(176, 21);
			this.distanceEntry.TabIndex = 0;
			this.distanceEntry.UpdateValueWithUnits = true;
			this.distanceEntry.Value = null;
			// 
			// MoveCalculator
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(344, 370);
			this.Controls.Add(this.accelerationTypeComboBox);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.outputGroupBox);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.timeRadioButton);
			this.Controls.Add(this.accelerationRadioButton);
			this.Controls.Add(this.velocityRadioButton);
			this.Controls.Add(this.distanceRadioButton);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.timeEntry);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.accelerationEntry);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.velocityEntry);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.distanceEntry);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MoveCalculator";
			this.Text = "Movement Profile Calculator";
			this.outputGroupBox.ResumeLayout(false);
			this.outputGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
