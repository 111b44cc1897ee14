/*
 * Edits one ball-screw stage record: a default motor chosen from the rotary motor list, plus five
 * unit-bearing entries bound to fields of the "BallScrewStage" table through the inherited binding
 * source. Every edit sets the inherited changed flag. ReadOnly toggles all six editors once the
 * base reports it is initialized. The constructor must build the designer controls before
 * InitializeTypedControls gives them typed values.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Garvaren.MotorSizer.Sequences_BallScrew
{
	public class EditControlBallScrewStage : EditControlBase
	{
		private System.ComponentModel.IContainer components;
		private BindingSource motorBindingSource;
		private TypedEntryControl carriageMassEntry;
		private Label label31;
		private ComboBox motorComboBox;
		private Label label28;
		private TypedEntryControl screwDiameterEntry;
		private Label label1;
		private TypedEntryControl screwLengthEntry;
		private Label label2;
		private TypedEntryControl screwPitchEntry;
		private Label label3;
		private TypedEntryControl massEntry;
		private System.Windows.Forms.Label label4;

		public EditControlBallScrewStage()
		{
			this.type = "stage";
			
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Runs after InitializeComponent because it dereferences the entry controls created
			// there.
			InitializeTypedControls();
			
		}

		public override Motors MotorsDataSet
		{
			set
			{
				base.MotorsDataSet = value;
				// Points the motor list at the new data set, so the combo box offers that set's
				// motors.
				this.motorBindingSource.DataSource = value;
			}
		}

		public override bool ReadOnly
		{
			protected set
			{
				base.ReadOnly = value;
				// Before the base sets initialized, only the base state changes and the child
				// editors are left alone.
				if (this.initialized)
				{
					// The combo box has no ReadOnly, so it is disabled instead.
					this.motorComboBox.Enabled = !value;

					this.carriageMassEntry.ReadOnly = value;
					this.screwDiameterEntry.ReadOnly = value;
					this.screwLengthEntry.ReadOnly = value;
					this.screwPitchEntry.ReadOnly = value;
					this.massEntry.ReadOnly = value;
					
				}
			}
		}


		private void motorComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.changed = true;
		}

		private void entry_ValueChanged()
		{
			this.changed = true;
		}

		protected override void InitializeTypedControls()
		{
			// Each entry gets a fresh value object whose ValueChanged event marks the record
			// changed. The base call comes last, after these values exist.
			this.carriageMassEntry.Value = new UnitableEmptiableWithEvents<MassUnit>();
			this.carriageMassEntry.Value.ValueChanged += entry_ValueChanged;

			this.screwDiameterEntry.Value = new UnitableEmptiableWithEvents<LengthUnit>();
			this.screwDiameterEntry.Value.ValueChanged += entry_ValueChanged;
			this.screwLengthEntry.Value = new UnitableEmptiableWithEvents<LengthUnit>();
			this.screwLengthEntry.Value.ValueChanged += entry_ValueChanged;
			this.screwPitchEntry.Value = new UnitableEmptiableWithEvents<ScrewPitchUnit>();
			this.screwPitchEntry.Value.ValueChanged += entry_ValueChanged;
			this.massEntry.Value = new UnitableEmptiableWithEvents<MassUnit>();
			this.massEntry.Value.ValueChanged += entry_ValueChanged;
			
			base.InitializeTypedControls();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.motorBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.carriageMassEntry = new Garvaren.MotorSizer.TypedEntryControl();
			this.label31 = new System.Windows.Forms.Label();
			this.motorComboBox = new System.Windows.Forms.ComboBox();
			this.label28 = new System.Windows.Forms.Label();
			this.screwDiameterEntry = new Garvaren.MotorSizer.TypedEntryControl();
			this.label1 = new System.Windows.Forms.Label();
			this.screwLengthEntry = new Garvaren.MotorSizer.TypedEntryControl();
			this.label2 = new System.Windows.Forms.Label();
			this.screwPitchEntry = new Garvaren.MotorSizer.TypedEntryControl();
			this.label3 = new System.Windows.Forms.Label();
			this.massEntry = new Garvaren.MotorSizer.TypedEntryControl();
			this.label4 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.motors)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.motorBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// bindingSource
			// 
			this.bindingSource.DataMember = "BallScrewStage";
			this.bindingSource.Position = -1;
			// 
			// motorBindingSource
			// 
			this.motorBindingSource.DataMember = "Rotary";
			this.motorBindingSource.DataSource = this.motors;
			// 
			// carriageMassEntry
			// 
			this.carriageMassEntry.BackColor = System.Drawing.Color.Transparent;
			this.carriageMassEntry.BaseValue = 0;
			this.carriageMassEntry.DataBindings.Add(new System.Windows.Forms.Binding("BaseValue", this.bindingSource, "CarriageMass", true));
			this.carriageMassEntry.Location = new System.Drawing.Point(136, 72);
			this.carriageMassEntry.MakeReadOnly = false;
			this.carriageMassEntry.Name = "carriageMassEntry";
			this.carriageMassEntry.ReadOnly = true;
			this.carriageMassEntry.Size = new System.Drawing.Size(176, 21);
			this.carriageMassEntry.TabIndex = 176;
			this.carriageMassEntry.UpdateValueWithUnits = true;
			this.carriageMassEntry.Value = null;
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.label31.BackColor = System.Drawing.Color.Transparent;
			this.label31.Location = new System.Drawing.Point(8, 76);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(70, 13);
			this.label31.TabIndex = 177;
			this.label31.Text = "Moving Mass";
			// 
			// motorComboBox
			// 
			this.motorComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.motorComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.motorComboBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.bindingSource, "Motor", true));
			this.motorComboBox.DataSource = this.motorBindingSource;
			this.motorComboBox.DisplayMember = "Name";
			this.motorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.motorComboBox.Location = new System.Drawing.Point(136, 40);
			this.motorComboBox.Name = "motorComboBox";
			this.motorComboBox.Size = new System.Drawing.Size(176, 21);
			this.motorComboBox.TabIndex = 174;
			this.motorComboBox.ValueMember = "Name";
			this.motorComboBox.SelectedIndexChanged += new System.EventHandler(this.motorComboBox_SelectedIndexChanged);
			// 
			// label28
			// 
			this.label28.AutoSize = true;
			this.label28.BackColor = System.Drawing.Color.Transparent;
			this.label28.Location = new System.Drawing.Point(8, 44);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(71, 13);
			this.label28.TabIndex = 175;
			this.label28.Text = "Default Motor";
			// 
			// screwDiameterEntry
			// 
			this.screwDiameterEntry.BackColor = System.Drawing.Color.Transparent;
			this.screwDiameterEntry.BaseValue = 0;
			this.screwDiameterEntry.DataBindings.Add(new System.Windows.Forms.Binding("BaseValue", this.bindingSource, "ScrewDiameter", true));
			this.screwDiameterEntry.Location = new System.Drawing.Point(136, 104);
			this.screwDiameterEntry.MakeReadOnly = false;
			this.screwDiameterEntry.Name = "screwDiameterEntry";
			this.screwDiameterEntry.ReadOnly = true;
			this.screwDiameterEntry.Size = new System.Drawing.Size(176, 21);
			this.screwDiameterEntry.TabIndex = 180;
			this.screwDiameterEntry.UpdateValueWithUnits = true;
			this.screwDiameterEntry.Value = null;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(8, 108);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(82, 13);
			this.label1.TabIndex = 181;
			this.label1.Text = "Screw Diameter";
			// 
			// screwLengthEntry
			// 
			this.screwLengthEntry.BackColor = System.Drawing.Color.Transparent;
			this.screwLengthEntry.BaseValue = 0;
			this.screwLengthEntry.DataBindings.Add(new System.Windows.Forms.Binding("BaseValue", this.bindingSource, "ScrewLength", true));
			this.screwLengthEntry.Location = new System.Drawing.Point(136, 128);
			this.screwLengthEntry.MakeReadOnly = false;
			this.screwLengthEntry.Name = "screwLengthEntry";
			this.screwLengthEntry.ReadOnly = true;
			this.screwLengthEntry.Size = new System.Drawing.Size(176, 21);
			this.screwLengthEntry.TabIndex = 182;
			this.screwLengthEntry.UpdateValueWithUnits = true;
			this.screwLengthEntry.Value = null;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(8, 132);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(73, 13);
			this.label2.TabIndex = 183;
			this.label2.Text = "Screw Length";
			// 
			// screwPitchEntry
			// 
			this.screwPitchEntry.BackColor = System.Drawing.Color.Transparent;
			this.screwPitchEntry.BaseValue = 0;
			this.screwPitchEntry.DataBindings.Add(new System.Windows.Forms.Binding("BaseValue", this.bindingSource, "ScrewPitch", true));
			this.screwPitchEntry.Location = new System.Drawing.Point(136, 152);
			this.screwPitchEntry.MakeReadOnly = false;
			this.screwPitchEntry.Name = "screwPitchEntry";
			this.screwPitchEntry.ReadOnly = true;
			this.screwPitchEntry.Size = new System.Drawing.Size(176, 21);
			this.screwPitchEntry.TabIndex = 184;
			this.screwPitchEntry.UpdateValueWithUnits = true;
			this.screwPitchEntry.Value = null;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point(8, 156);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 13);
			this.label3.TabIndex = 185;
			this.label3.Text = "Screw Pitch";
			// 
			// massEntry
			// 
			this.massEntry.BackColor = System.Drawing.Color.Transparent;
			this.massEntry.BaseValue = 0;
			this.massEntry.DataBindings.Add(new System.Windows.Forms.Binding("BaseValue", this.bindingSource, "Mass", true));
			this.massEntry.Location = new System.Drawing.Point(136, 184);
			this.massEntry.MakeReadOnly = false;
			this.massEntry.Name = "massEntry";
			this.massEntry.ReadOnly = true;
			this.massEntry.Size = new System.Drawing.Size(176, 21);
			this.massEntry.TabIndex = 186;
			this.massEntry.UpdateValueWithUnits = true;
			this.massEntry.Value = null;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Location = new System.Drawing.Point(8, 188);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(90, 13);
			this.label4.TabIndex = 187;
			this.label4.Text = "Total Stage Mass";
			// 
			// EditControlBallScrewStage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this.massEntry);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.screwPitchEntry);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.screwLengthEntry);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.screwDiameterEntry);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.carriageMassEntry);
			this.Controls.Add(this.label31);
			this.Controls.Add(this.motorComboBox);
			this.Controls.Add(this.label28);
			this.Name = "EditControlBallScrewStage";
			this.Controls.SetChildIndex(this.urlLabel, 0);
			this.Controls.SetChildIndex(this.urlTextBox, 0);
			this.Controls.SetChildIndex(this.nameTextBox, 0);
			this.Controls.SetChildIndex(this.label28, 0);
			this.Controls.SetChildIndex(this.motorComboBox, 0);
			this.Controls.SetChildIndex(this.label31, 0);
			this.Controls.SetChildIndex(this.carriageMassEntry, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.screwDiameterEntry, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.screwLengthEntry, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.screwPitchEntry, 0);
			this.Controls.SetChildIndex(this.label4, 0);
			this.Controls.SetChildIndex(this.massEntry, 0);
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.motors)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.motorBindingSource)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


	}
}
