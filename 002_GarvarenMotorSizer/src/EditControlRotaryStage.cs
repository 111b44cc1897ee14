/*
 * Provides the edit panel for a rotary stage record: a default motor chosen from the Rotary table
 * of the motors dataset, plus moving inertia and total stage mass entries, all bound to the
 * RotaryStage member of the inherited binding source. Any edit to these three controls sets the
 * inherited changed flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Garvaren.MotorSizer
{
	public class EditControlRotaryStage : EditControlBase
	{
		#region Declarations
		private IContainer components;
		private ComboBox motorComboBox;
		private Label label28;
		private BindingSource motorBindingSource;
		private TypedEntryControl carriageInertiaEntry;
		private Label label31;
		private TypedEntryControl massEntry;
		private Label label1;
		#endregion

        #region Properties

		public override Motors MotorsDataSet
		{
			set
			{
                base.MotorsDataSet = value;
				// The motor list is rebound to whichever dataset the base now holds;
				// InitializeComponent first binds it to the inherited motors field.
				motorBindingSource.DataSource = value;
			}
		}

		public override bool ReadOnly
		{
			protected set
			{
				base.ReadOnly = value;
				// Child controls are only touched once initialized is set; before that only the
				// base setter runs.
				if (initialized)
				{
					motorComboBox.Enabled = !value;
                    carriageInertiaEntry.ReadOnly = value;
                    massEntry.ReadOnly = value;
				}
			}
		}

        #endregion

        #region Constructors

		public EditControlRotaryStage()
		{
            type = "stage";
			// InitializeTypedControls must follow InitializeComponent, because it assigns Value on
			// entries that InitializeComponent creates.
			InitializeComponent();
			InitializeTypedControls();
		}

        #endregion

        #region Event Handlers

		private void motorComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			changed = true;
		}

		private void entry_ValueChanged()
		{
			changed = true;
		}

		#endregion

        #region Functions

        protected override void InitializeTypedControls()
        {
            carriageInertiaEntry.Value = new UnitableEmptiableWithEvents<InertiaUnit>();
            carriageInertiaEntry.Value.ValueChanged += new MethodInvoker(entry_ValueChanged);
            massEntry.Value = new UnitableEmptiableWithEvents<MassUnit>();
            massEntry.Value.ValueChanged += new MethodInvoker(entry_ValueChanged);
            // The base call runs last, after both entries have their values and change handlers.
            base.InitializeTypedControls();
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.motorComboBox = new System.Windows.Forms.ComboBox();
            this.motorBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label28 = new System.Windows.Forms.Label();
            this.carriageInertiaEntry = new Garvaren.MotorSizer.TypedEntryControl();
            this.label31 = new System.Windows.Forms.Label();
            this.massEntry = new Garvaren.MotorSizer.TypedEntryControl();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.motors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.motorBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // bindingSource
            // 
            this.bindingSource.DataMember = "RotaryStage";
            this.bindingSource.Position = -1;
            // 
            // motorComboBox
            // 
            this.motorComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.motorComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.motorComboBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.bindingSource, "Motor", true));
            this.motorComboBox.DataSource = this.motorBindingSource;
            this.motorComboBox.DisplayMember = "Name";
            this.motorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.motorComboBox.FormattingEnabled = true;
            this.motorComboBox.Location = new System.Drawing.Point(136, 40);
            this.motorComboBox.Name = "motorComboBox";
            this.motorComboBox.Size = new System.Drawing.Size(176, 21);
            this.motorComboBox.TabIndex = 167;
            this.motorComboBox.ValueMember = "Name";
            this.motorComboBox.SelectedIndexChanged += new System.EventHandler(this.motorComboBox_SelectedIndexChanged);
            // 
            // motorBindingSource
            // 
            this.motorBindingSource.DataMember = "Rotary";
            this.motorBindingSource.DataSource = this.motors;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.BackColor = System.Drawing.Color.Transparent;
            this.label28.Location = new System.Drawing.Point(8, 44);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(71, 13);
            this.label28.TabIndex = 171;
            this.label28.Text = "Default Motor";
            // 
            // carriageInertiaEntry
            // 
            this.carriageInertiaEntry.BackColor = System.Drawing.Color.Transparent;
            this.carriageInertiaEntry.BaseValue = 0;
            this.carriageInertiaEntry.DataBindings.Add(new System.Windows.Forms.Binding("BaseValue", this.bindingSource, "CarriageInertia", true));
            this.carriageInertiaEntry.Location = new System.Drawing.Point(136, 72);
            this.carriageInertiaEntry.MakeReadOnly = false;
            this.carriageInertiaEntry.Name = "carriageInertiaEntry";
            this.carriageInertiaEntry.ReadOnly = true;
            this.carriageInertiaEntry.Size = new System.Drawing.Size(176, 21);
            this.carriageInertiaEntry.TabIndex = 172;
            this.carriageInertiaEntry.UpdateValueWithUnits = true;
            this.carriageInertiaEntry.Value = null;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.BackColor = System.Drawing.Color.Transparent;
            this.label31.Location = new System.Drawing.Point(8, 76);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(74, 13);
            this.label31.TabIndex = 173;
            this.label31.Text = "Moving Inertia";
            // 
            // massEntry
            // 
            this.massEntry.BackColor = System.Drawing.Color.Transparent;
            this.massEntry.BaseValue = 0;
            this.massEntry.DataBindings.Add(new System.Windows.Forms.Binding("BaseValue", this.bindingSource, "Mass", true));
            this.massEntry.Location = new System.Drawing.Point(136, 104);
            this.massEntry.MakeReadOnly = false;
            this.massEntry.Name = "massEntry";
            this.massEntry.ReadOnly = true;
            this.massEntry.Size = new System.Drawing.Size(176, 21);
            this.massEntry.TabIndex = 174;
            this.massEntry.UpdateValueWithUnits = true;
            this.massEntry.Value = null;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(8, 108);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 13);
            this.label1.TabIndex = 175;
            this.label1.Text = "Total Stage Mass";
            // 
            // EditControlRotaryStage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.massEntry);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.carriageInertiaEntry);
            this.Controls.Add(this.label31);
            this.Controls.Add(this.motorComboBox);
            this.Controls.Add(this.label28);
            this.Name = "EditControlRotaryStage";
            this.Controls.SetChildIndex(this.urlLabel, 0);
            this.Controls.SetChildIndex(this.urlTextBox, 0);
            this.Controls.SetChildIndex(this.nameTextBox, 0);
            this.Controls.SetChildIndex(this.label28, 0);
            this.Controls.SetChildIndex(this.motorComboBox, 0);
            this.Controls.SetChildIndex(this.label31, 0);
            this.Controls.SetChildIndex(this.carriageInertiaEntry, 0);
            this.Controls.SetChildIndex(this.label1, 0);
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
