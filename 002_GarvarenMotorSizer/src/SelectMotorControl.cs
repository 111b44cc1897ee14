/*
 * A user control for choosing a stage and a motor from a Motors data set, which writes the chosen
 * rows into a MotorData object. Setting MotorData points both binding sources at the tables for
 * that object's kind (linear, rotary or ball screw) and shows the matching display control. It
 * also subscribes to the object's PropertyChanged, so changes made elsewhere move the combo boxes.
 * The combo selection handlers write the selected DataRow back into the object. While tables are
 * switched or the motor list is refiltered, those handlers are detached so list resets don't
 * overwrite the object's rows. Init supplies the data set, and MotorData must be set before
 * SetValues.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using System.Data;

namespace Garvaren.MotorSizer
{
	public class SelectMotorControl : UserControl
	{
		private System.ComponentModel.IContainer components = null;
		private Motors motorsDataSet;
		internal System.Windows.Forms.BindingSource motorsBindingSource;
		internal System.Windows.Forms.BindingSource stagesBindingSource;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox stageComboBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox motorComboBox;
		private System.Windows.Forms.LinkLabel stageLinkLabel;
		private System.Windows.Forms.LinkLabel motorLinkLabel;
		private Garvaren.MotorSizer.Sequences_Linear.DisplayControlRotaryMotor displayControlRotaryMotor;
		private Garvaren.MotorSizer.Sequences_Linear.DisplayControlLinearMotor displayControlLinearMotor;
		private Garvaren.MotorSizer.Sequences_Linear.DisplayControlBallScrewMotor displayControlBallScrewMotor;

		private MotorData motorData = new LinearMotorData();

		public SelectMotorControl()
		{
			InitializeComponent();
			// The control starts with no motor data, and the selection handlers do nothing until
			// the MotorData property is set.
			motorData = null;
			// DataBindings[0] is the Tag binding to the URL column added in InitializeComponent,
			// so each info link hides itself when its row has no URL.
			this.stageLinkLabel.DataBindings[0].Format += new System.Windows.Forms.ConvertEventHandler(this.linkLabelBinding_Format);
			this.motorLinkLabel.DataBindings[0].Format += new System.Windows.Forms.ConvertEventHandler(this.linkLabelBinding_Format);

		}

		public Motors.LinearRow DefaultLinearMotor
		{
			get
			{
				return motorsDataSet.Linear[0];
			}
		}

		public Motors.RotaryRow DefaultRotaryMotor
		{
			get
			{
				return motorsDataSet.Rotary[0];
			}
		}

		/// <summary>
		/// The handlers are detached so the list reset caused by a new DataMember can't write a row
		/// from the new table into motorData. The finally block reattaches them even if the switch
		/// throws.
		/// </summary>
		private void ChangeBindingSourcesDataMember(string StageDataMember, string MotorDataMember)
		{
			try
			{
				stageComboBox.SelectedIndexChanged -= new System.EventHandler(stageComboBox_SelectedIndexChanged);
				motorComboBox.SelectedIndexChanged -= new System.EventHandler(motorComboBox_SelectedIndexChanged);
				stagesBindingSource.DataMember = StageDataMember;
				motorsBindingSource.DataMember = MotorDataMember;
				stageComboBox.SelectedIndex = stagesBindingSource.Position;	// Mono leaves both combos unselected after the reset
				motorComboBox.SelectedIndex = motorsBindingSource.Position;
			}
			finally
			{
				stageComboBox.SelectedIndexChanged += new System.EventHandler(stageComboBox_SelectedIndexChanged);
				motorComboBox.SelectedIndexChanged += new System.EventHandler(motorComboBox_SelectedIndexChanged);
			}
		}

		public MotorData MotorData
		{
			get
			{
				return motorData;
			}

			set
			{
				// Unsubscribing from the old object stops its later changes from moving these
				// combo boxes.
				if (motorData != null)
				{
					motorData.PropertyChanged -= new PropertyChangedEventHandler(motorData_PropertyChanged);
				}

				motorData = value;

                if (motorData != null)
                {					
					motorData.PropertyChanged += new PropertyChangedEventHandler(motorData_PropertyChanged);
					
					// Ball screw data pairs the BallScrewStage table with the Rotary motor table.
					// Any other subclass throws after the value is already stored and subscribed.
					if (motorData is LinearMotorData)
					{
						ChangeBindingSourcesDataMember("LinearStage", "Linear");					
						displayControlLinearMotor.Motor = (motorData as LinearMotorData);
						displayControlLinearMotor.Visible = true;
						displayControlRotaryMotor.Visible = false;
						displayControlBallScrewMotor.Visible = false;
					}
					else if (motorData is RotaryMotorData)
					{
						ChangeBindingSourcesDataMember("RotaryStage", "Rotary");
						displayControlRotaryMotor.Motor = (motorData as RotaryMotorData);
						displayControlRotaryMotor.Left = 0;
						displayControlLinearMotor.Visible = false;
						displayControlRotaryMotor.Visible = true;
						displayControlBallScrewMotor.Visible = false;
					}
					else if (motorData is BallScrewMotorData)
					{
						ChangeBindingSourcesDataMember("BallScrewStage", "Rotary");
						displayControlBallScrewMotor.Motor = (motorData as BallScrewMotorData);
						displayControlBallScrewMotor.Left = 0;
						displayControlLinearMotor.Visible = false;
						displayControlRotaryMotor.Visible = false;
						displayControlBallScrewMotor.Visible = true;
					}
					else
					{
						throw new ArgumentException("Invalid Stage or Motor.");
					}
					// SelectedIndex is set and the handler is called directly, because the event
					// does not fire if the index is already 0. The handler then stores the first
					// stage row in motorData.Stage.
					if (motorData.Stage == null)
					{
						stageComboBox.SelectedIndex = 0;
						stageComboBox_SelectedIndexChanged(null, null);
					}

		            if (motorData.Motor == null)
			        {
				        motorComboBox.SelectedIndex = 0;
					    motorComboBox_SelectedIndexChanged(null, null);
                    }

					stageComboBox.SelectedValue = this.MotorData.StageName;
					// The motor handler stays detached while the stage refilters the motor list,
					// so the filter change can't replace the object's motor before MotorName is
					// reselected below.
					try
					{
						motorComboBox.SelectedIndexChanged -= new System.EventHandler(motorComboBox_SelectedIndexChanged);
						UpdateMotorComboBox(motorData.Stage);
					}
					finally
					{
						motorComboBox.SelectedIndexChanged += new System.EventHandler(motorComboBox_SelectedIndexChanged);
					}
					motorComboBox.SelectedValue = this.MotorData.MotorName;
				}
			}
		}

		/// <summary>
		/// With nothing selected it falls back to the first entry, then stores the DataRow behind
		/// the selected DataRowView.
		/// </summary>
		private void stageComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (motorData != null)
			{
                if (stageComboBox.SelectedIndex < 0) stageComboBox.SelectedIndex = 0;
                motorData.Stage = (stageComboBox.SelectedItem as DataRowView).Row;
			}
		}

		private void motorComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (motorData != null)
			{
                if(motorComboBox.SelectedIndex < 0) motorComboBox.SelectedIndex = 0;
                motorData.Motor = (motorComboBox.SelectedItem as DataRowView).Row;
			}
		}

		/// <summary>
		/// This keeps the combo boxes in step with changes made to motorData by other code. A stage
		/// change also refilters the motor list. Setting SelectedValue can raise
		/// SelectedIndexChanged, which writes the same row back.
		/// </summary>
		private void motorData_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Stage" && motorData.Stage != null)
			{
				stageComboBox.SelectedValue = motorData.Stage["Name"];
				UpdateMotorComboBox(motorData.Stage);
			}
			else if (e.PropertyName == "Motor" && motorData.Motor != null)
			{
				motorComboBox.SelectedValue = motorData.Motor["Name"];
			}
		}

		/// <summary>
		/// The link is hidden for null, DBNull or an empty URL. For example, a stage row whose URL
		/// is DBNull hides the stage info link.
		/// </summary>
		private void linkLabelBinding_Format(object sender, ConvertEventArgs e)
		{
			((Binding)sender).Control.Visible = (e.Value != null) && (e.Value != System.DBNull.Value) && (e.Value.ToString() != "");
		}

		private void stageLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Tag holds the URL taken from the bound row and is passed to Process.Start.
			if (stageLinkLabel.Tag.ToString() != "")
			{
				System.Diagnostics.ProcessStartInfo procInfo = new System.Diagnostics.ProcessStartInfo(stageLinkLabel.Tag.ToString());
				System.Diagnostics.Process.Start(procInfo);
			}
		}

		private void motorLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (motorLinkLabel.Tag.ToString() != "")
			{
				System.Diagnostics.ProcessStartInfo procInfo = new System.Diagnostics.ProcessStartInfo(motorLinkLabel.Tag.ToString());
				System.Diagnostics.Process.Start(procInfo);
			}
		}

		/// <summary>
		/// This replaces the data set created in InitializeComponent. Call it before setting
		/// MotorData so the combos and the Default properties read this set.
		/// </summary>
		public void Init(Motors motorsDataSet)
		{
			this.motorsDataSet = motorsDataSet;
			motorsBindingSource.DataSource = this.motorsDataSet;
			stagesBindingSource.DataSource = this.motorsDataSet;
		}

		private void UpdateMotorComboBox(DataRow stage)
		{
			// The previous motor name is remembered so that, under the filter, the motor already
			// chosen stays selected if it is still listed.
			string lastValue = (string)motorComboBox.SelectedValue;

			// The "(no stage)" row limits the list to motors with OnlyForStage = 0. Any other
			// stage clears the filter and selects the motor named in that stage's Motor column.
			if (stage["Name"].Equals("(no stage)"))
			{
				motorsBindingSource.Filter = "OnlyForStage = 0";
				motorComboBox.SelectedValue = lastValue;
			}
			else
			{
				motorsBindingSource.Filter = "";
				motorComboBox.SelectedValue = stage["Motor"];
			}
		}

		public void SetValues(DataRow stage, DataRow motor, MovementType movementType, Cooling cooling)
		{
			// A missing stage defaults to the first row of the stage table for the current kind,
			// and a missing motor to the second row (Rows[1]) of Linear or Rotary. If MotorData is
			// null, every type check below fails and ArgumentException is thrown.
			if (stage == null)
			{
				if (motorData is LinearMotorData)
				{
					stage = motorsDataSet.LinearStage.Rows[0];
				}
				else if (motorData is BallScrewMotorData)
				{
					stage = motorsDataSet.BallScrewStage.Rows[0];
				}
				else
				{
					stage = motorsDataSet.RotaryStage.Rows[0];
				}
			}

			if (motor == null)
			{
				if (motorData is LinearMotorData)
				{
					motor = motorsDataSet.Linear.Rows[1];
				}
				else
				{
					motor = motorsDataSet.Rotary.Rows[1];
				}
			}

			if (motorData is LinearMotorData && stage is Motors.LinearStageRow && motor is Motors.LinearRow)
			{
				stagesBindingSource.DataMember = "LinearStage";
				motorsBindingSource.DataMember = "Linear";
			}
			else if (motorData is RotaryMotorData && stage is Motors.RotaryStageRow && motor is Motors.RotaryRow)
			{
				stagesBindingSource.DataMember = "RotaryStage";
				motorsBindingSource.DataMember = "Rotary";
			}
			else if (motorData is BallScrewMotorData && stage is Motors.BallScrewStageRow && motor is Motors.RotaryRow)
			{
				stagesBindingSource.DataMember = "BallScrewStage";
				motorsBindingSource.DataMember = "Rotary";
			}
			else
			{
				throw new ArgumentException("Invalid Stage or Motor.");
			}

			// The stage is set before the motor, because assigning motorData.Stage raises
			// PropertyChanged and refilters the motor list. The motor chosen here is then applied
			// last, so it wins.
			motorData.MovementType = movementType;
			motorData.Cooling = cooling;
			stageComboBox.SelectedValue = stage["Name"];
			motorData.Stage = stage;
			motorComboBox.SelectedValue = motor["Name"];
			motorData.Motor = motor;
		}

		public void SetUnitSystem(UnitSystem unitSystem)
		{
			SetUnitSystem(this.Controls, unitSystem);
		}

		/// <summary>
		/// Recursion reaches TypedEntryControl instances nested at any depth, including inside the
		/// three display controls.
		/// </summary>
		private void SetUnitSystem(Control.ControlCollection controls, UnitSystem unitSystem)
		{
			foreach (Control control in controls)
			{
				if (control is TypedEntryControl)
				{
					(control as TypedEntryControl).SetUnitSystem(unitSystem);
				}
				if (control.HasChildren)
				{
					SetUnitSystem(control.Controls, unitSystem);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			// components owns the two binding sources created in InitializeComponent.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The designer state starts on the Linear and LinearStage tables of a locally created
		/// Motors set, with the motor filter OnlyForStage = 0. All three display controls start
		/// hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.motorsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.motorsDataSet = new Motors();
			this.stagesBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.label10 = new System.Windows.Forms.Label();
			this.stageComboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.motorComboBox = new System.Windows.Forms.ComboBox();
			this.displayControlRotaryMotor = new Garvaren.MotorSizer.Sequences_Linear.DisplayControlRotaryMotor();
			this.stageLinkLabel = new System.Windows.Forms.LinkLabel();
			this.motorLinkLabel = new System.Windows.Forms.LinkLabel();
			this.displayControlLinearMotor = new Garvaren.MotorSizer.Sequences_Linear.DisplayControlLinearMotor();
			this.displayControlBallScrewMotor = new Garvaren.MotorSizer.Sequences_Linear.DisplayControlBallScrewMotor();
			((System.ComponentModel.ISupportInitialize)(this.motorsBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.motorsDataSet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.stagesBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// motorsBindingSource
			// 
			this.motorsBindingSource.AllowNew = false;
			this.motorsBindingSource.DataMember = "Linear";
			this.motorsBindingSource.DataSource = this.motorsDataSet;
			this.motorsBindingSource.Filter = "OnlyForStage = 0";
			this.motorsBindingSource.Sort = "";
			// 
			// motorsDataSet
			// 
			this.motorsDataSet.DataSetName = "Motors";
			this.motorsDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// stagesBindingSource
			// 
			this.stagesBindingSource.AllowNew = false;
			this.stagesBindingSource.DataMember = "LinearStage";
			this.stagesBindingSource.DataSource = this.motorsDataSet;
			this.stagesBindingSource.Sort = "";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(0, 12);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(35, 13);
			this.label10.TabIndex = 98;
			this.label10.Text = "Stage";
			// 
			// stageComboBox
			// 
			this.stageComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.stageComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.stageComboBox.DataSource = this.stagesBindingSource;
			this.stageComboBox.DisplayMember = "Name";
			this.stageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.stageComboBox.FormattingEnabled = true;
			this.stageComboBox.Location = new System.Drawing.Point(104, 8);
			this.stageComboBox.Name = "stageComboBox";
			this.stageComboBox.Size = new System.Drawing.Size(152, 21);
			this.stageComboBox.TabIndex = 0;
			this.stageComboBox.ValueMember = "Name";
			this.stageComboBox.SelectedIndexChanged += new System.EventHandler(this.stageComboBox_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(0, 44);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(34, 13);
			this.label1.TabIndex = 80;
			this.label1.Text = "Motor";
			// 
			// motorComboBox
			// 
			this.motorComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.motorComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.motorComboBox.DataSource = this.motorsBindingSource;
			this.motorComboBox.DisplayMember = "Name";
			this.motorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.motorComboBox.FormattingEnabled = true;
			this.motorComboBox.Location = new System.Drawing.Point(104, 40);
			this.motorComboBox.Name = "motorComboBox";
			this.motorComboBox.Size = new System.Drawing.Size(152, 21);
			this.motorComboBox.TabIndex = 1;
			this.motorComboBox.ValueMember = "Name";
			this.motorComboBox.SelectedIndexChanged += new System.EventHandler(this.motorComboBox_SelectedIndexChanged);
			// 
			// displayControlRotaryMotor
			// 
			this.displayControlRotaryMotor.Location = new System.Drawing.Point(16, 64);
			this.displayControlRotaryMotor.Name = "displayControlRotaryMotor";
			this.displayControlRotaryMotor.Size = new System.Drawing.Size(284, 264);
			this.displayControlRotaryMotor.TabIndex = 129;
			this.displayControlRotaryMotor.Visible = false;
			// 
			// stageLinkLabel
			// 
			this.stageLinkLabel.AutoSize = true;
			this.stageLinkLabel.DataBindings.Add(new System.Windows.Forms.Binding("Tag", this.stagesBindingSource, "URL", true));
			this.stageLinkLabel.Location = new System.Drawing.Point(256, 12);
			this.stageLinkLabel.Name = "stageLinkLabel";
			this.stageLinkLabel.Size = new System.Drawing.Size(24, 13);
			this.stageLinkLabel.TabIndex = 127;
			this.stageLinkLabel.TabStop = true;
			this.stageLinkLabel.Text = "info";
			this.stageLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.stageLinkLabel_LinkClicked);
			// 
			// motorLinkLabel
			// 
			this.motorLinkLabel.AutoSize = true;
			this.motorLinkLabel.DataBindings.Add(new System.Windows.Forms.Binding("Tag", this.motorsBindingSource, "URL", true));
			this.motorLinkLabel.Location = new System.Drawing.Point(256, 44);
			this.motorLinkLabel.Name = "motorLinkLabel";
			this.motorLinkLabel.Size = new System.Drawing.Size(24, 13);
			this.motorLinkLabel.TabIndex = 128;
			this.motorLinkLabel.TabStop = true;
			this.motorLinkLabel.Text = "info";
			this.motorLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.motorLinkLabel_LinkClicked);
			// 
			// displayControlLinearMotor
			// 
			this.displayControlLinearMotor.Location = new System.Drawing.Point(0, 64);
			this.displayControlLinearMotor.Name = "displayControlLinearMotor";
			this.displayControlLinearMotor.Size = new System.Drawing.Size(282, 289);
			this.displayControlLinearMotor.TabIndex = 130;
			this.displayControlLinearMotor.Visible = false;
			// 
			// displayControlBallScrewMotor
			// 
			this.displayControlBallScrewMotor.Location = new System.Drawing.Point(40, 64);
			this.displayControlBallScrewMotor.Name = "displayControlBallScrewMotor";
			this.displayControlBallScrewMotor.Size = new System.Drawing.Size(282, 321);
			this.displayControlBallScrewMotor.TabIndex = 131;
			this.displayControlBallScrewMotor.Visible = false;
			// 
			// SelectMotorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.displayControlBallScrewMotor);
			this.Controls.Add(this.displayControlRotaryMotor);
			this.Controls.Add(this.motorLinkLabel);
			this.Controls.Add(this.stageLinkLabel);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.stageComboBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.motorComboBox);
			this.Controls.Add(this.displayControlLinearMotor);
			this.Name = "SelectMotorControl";
			this.Size = new System.Drawing.Size(282, 384);
			((System.ComponentModel.ISupportInitialize)(this.motorsBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.motorsDataSet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.stagesBindingSource)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
