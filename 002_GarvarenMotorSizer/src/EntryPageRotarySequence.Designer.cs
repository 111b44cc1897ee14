using System;
namespace Garvaren.MotorSizer {
    public partial class EntryPageRotarySequence {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private RotarySequenceData sequenceData;
        private System.Windows.Forms.BindingSource bindingSource;
        private TypedEntryControl finalCoilTemperatureEntry;
        private TypedEntryControl minBusVoltageEntry;
        private TypedEntryControl continuousCurrentEntry;
        private TypedEntryControl peakCurrentEntry;
        private TypedEntryControl totalRmsTorqueEntry;
        private TypedEntryControl peakAccelerationEntry;
        private TypedEntryControl maxSpeedEntry;
        private TypedEntryControl moveTimeEntry;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label34;
        private TypedEntryControl mechEfficiencyEntry;
        private TypedEntryControl ambientTemperatureEntry;
        private TypedEntryControl rollingFrictionEntry;
        private System.Windows.Forms.ComboBox coolingComboBox;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label36;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTree.Override override1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EntryPageRotarySequence));
            this.sequenceData = new Garvaren.MotorSizer.RotarySequenceData();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.finalCoilTemperatureEntry = new TypedEntryControl();
            this.minBusVoltageEntry = new TypedEntryControl();
            this.continuousCurrentEntry = new TypedEntryControl();
            this.peakCurrentEntry = new TypedEntryControl();
            this.totalRmsTorqueEntry = new TypedEntryControl();
            this.peakAccelerationEntry = new TypedEntryControl();
            this.maxSpeedEntry = new TypedEntryControl();
            this.moveTimeEntry = new TypedEntryControl();
            this.label35 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.mechEfficiencyEntry = new TypedEntryControl();
            this.ambientTemperatureEntry = new TypedEntryControl();
            this.rollingFrictionEntry = new TypedEntryControl();
            this.coolingComboBox = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // commentsLabel
            // 
            this.commentsLabel.Location = new System.Drawing.Point(8, 280);
            // 
            // commentsTextBox
            // 
            this.commentsTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource, "Comment", true));
            this.commentsTextBox.Location = new System.Drawing.Point(120, 280);
            this.commentsTextBox.Size = new System.Drawing.Size(448, 224);
            this.commentsTextBox.TabIndex = 14;
            // 
            // nameTextBox
            // 
            this.nameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource, "Name", true));
            this.nameTextBox.Location = new System.Drawing.Point(272, 8);
            this.nameTextBox.Size = new System.Drawing.Size(296, 20);
            // 
            // typeLabel
            // 
            this.typeLabel.Size = new System.Drawing.Size(256, 18);
            this.typeLabel.Text = "Rotary Movement Sequence";
            // 
            // sequenceData
            // 
            this.sequenceData.Comment = "";
            this.sequenceData.Cooling = Garvaren.MotorSizer.Cooling.NoCooling;
            this.sequenceData.Name = "";
            appearance1.Image = resources.GetObject("appearance1.Image");
            override1.NodeAppearance = appearance1;
            this.sequenceData.Override = override1;
            this.sequenceData.Text = "";
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = this.sequenceData;
            this.bindingSource.Position = 0;
            // 
            // finalCoilTemperatureEntry
            // 
            this.finalCoilTemperatureEntry.AllowNegatives = true;
            this.finalCoilTemperatureEntry.BaseValue = 0D;
            this.finalCoilTemperatureEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSource, "FinalCoilTemperature", true));
            this.finalCoilTemperatureEntry.Location = new System.Drawing.Point(392, 240);
            this.finalCoilTemperatureEntry.MakeReadOnly = false;
            this.finalCoilTemperatureEntry.Name = "finalCoilTemperatureEntry";
            this.finalCoilTemperatureEntry.ReadOnly = false;
            this.finalCoilTemperatureEntry.Size = new System.Drawing.Size(176, 21);
            this.finalCoilTemperatureEntry.TabIndex = 13;
            this.finalCoilTemperatureEntry.UpdateValueWithUnits = true;
            this.finalCoilTemperatureEntry.Value = this.sequenceData.FinalCoilTemperature;
            // 
            // minBusVoltageEntry
            // 
            this.minBusVoltageEntry.AllowNegatives = true;
            this.minBusVoltageEntry.BaseValue = 0D;
            this.minBusVoltageEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSource, "MinimumBusVoltage", true));
            this.minBusVoltageEntry.Location = new System.Drawing.Point(392, 216);
            this.minBusVoltageEntry.MakeReadOnly = false;
            this.minBusVoltageEntry.Name = "minBusVoltageEntry";
            this.minBusVoltageEntry.ReadOnly = false;
            this.minBusVoltageEntry.Size = new System.Drawing.Size(176, 21);
            this.minBusVoltageEntry.TabIndex = 12;
            this.minBusVoltageEntry.UpdateValueWithUnits = true;
            this.minBusVoltageEntry.Value = this.sequenceData.MinimumBusVoltage;
            // 
            // continuousCurrentEntry
            // 
            this.continuousCurrentEntry.AllowNegatives = true;
            this.continuousCurrentEntry.BaseValue = 0D;
            this.continuousCurrentEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSource, "RmsCurrent", true));
            this.continuousCurrentEntry.Location = new System.Drawing.Point(392, 192);
            this.continuousCurrentEntry.MakeReadOnly = false;
            this.continuousCurrentEntry.Name = "continuousCurrentEntry";
            this.continuousCurrentEntry.ReadOnly = false;
            this.continuousCurrentEntry.Size = new System.Drawing.Size(176, 21);
            this.continuousCurrentEntry.TabIndex = 11;
            this.continuousCurrentEntry.UpdateValueWithUnits = true;
            this.continuousCurrentEntry.Value = this.sequenceData.RmsCurrent;
            // 
            // peakCurrentEntry
            // 
            this.peakCurrentEntry.AllowNegatives = true;
            this.peakCurrentEntry.BaseValue = 0D;
            this.peakCurrentEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSource, "PeakCurrent", true));
            this.peakCurrentEntry.Location = new System.Drawing.Point(392, 168);
            this.peakCurrentEntry.MakeReadOnly = false;
            this.peakCurrentEntry.Name = "peakCurrentEntry";
            this.peakCurrentEntry.ReadOnly = false;
            this.peakCurrentEntry.Size = new System.Drawing.Size(176, 21);
            this.peakCurrentEntry.TabIndex = 10;
            this.peakCurrentEntry.UpdateValueWithUnits = true;
            this.peakCurrentEntry.Value = this.sequenceData.PeakCurrent;
            // 
            // totalRmsTorqueEntry
            // 
            this.totalRmsTorqueEntry.AllowNegatives = true;
            this.totalRmsTorqueEntry.BaseValue = 0D;
            this.totalRmsTorqueEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSource, "TotalRmsTorque", true));
            this.totalRmsTorqueEntry.Location = new System.Drawing.Point(392, 144);
            this.totalRmsTorqueEntry.MakeReadOnly = false;
            this.totalRmsTorqueEntry.Name = "totalRmsTorqueEntry";
            this.totalRmsTorqueEntry.ReadOnly = false;
            this.totalRmsTorqueEntry.Size = new System.Drawing.Size(176, 21);
            this.totalRmsTorqueEntry.TabIndex = 9;
            this.totalRmsTorqueEntry.UpdateValueWithUnits = true;
            this.totalRmsTorqueEntry.Value = this.sequenceData.TotalRmsTorque;
            // 
            // peakAccelerationEntry
            // 
            this.peakAccelerationEntry.AllowNegatives = true;
            this.peakAccelerationEntry.BaseValue = 0D;
            this.peakAccelerationEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSource, "PeakAcceleration", true));
            this.peakAccelerationEntry.Location = new System.Drawing.Point(392, 120);
            this.peakAccelerationEntry.MakeReadOnly = false;
            this.peakAccelerationEntry.Name = "peakAccelerationEntry";
            this.peakAccelerationEntry.ReadOnly = false;
            this.peakAccelerationEntry.Size = new System.Drawing.Size(176, 21);
            this.peakAccelerationEntry.TabIndex = 8;
            this.peakAccelerationEntry.UpdateValueWithUnits = true;
            this.peakAccelerationEntry.Value = this.sequenceData.PeakAcceleration;
            // 
            // maxSpeedEntry
            // 
            this.maxSpeedEntry.AllowNegatives = true;
            this.maxSpeedEntry.BaseValue = 0D;
            this.maxSpeedEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSource, "MaximumRotarySpeed", true));
            this.maxSpeedEntry.Location = new System.Drawing.Point(392, 96);
            this.maxSpeedEntry.MakeReadOnly = false;
            this.maxSpeedEntry.Name = "maxSpeedEntry";
            this.maxSpeedEntry.ReadOnly = false;
            this.maxSpeedEntry.Size = new System.Drawing.Size(176, 21);
            this.maxSpeedEntry.TabIndex = 7;
            this.maxSpeedEntry.UpdateValueWithUnits = true;
            this.maxSpeedEntry.Value = this.sequenceData.MaximumRotarySpeed;
            // 
            // moveTimeEntry
            // 
            this.moveTimeEntry.AllowNegatives = true;
            this.moveTimeEntry.BaseValue = 0D;
            this.moveTimeEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSource, "TotalSequenceTime", true));
            this.moveTimeEntry.Location = new System.Drawing.Point(392, 72);
            this.moveTimeEntry.MakeReadOnly = false;
            this.moveTimeEntry.Name = "moveTimeEntry";
            this.moveTimeEntry.ReadOnly = false;
            this.moveTimeEntry.Size = new System.Drawing.Size(176, 21);
            this.moveTimeEntry.TabIndex = 6;
            this.moveTimeEntry.UpdateValueWithUnits = true;
            this.moveTimeEntry.Value = this.sequenceData.TotalSequenceTime;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.BackColor = System.Drawing.Color.Transparent;
            this.label35.Location = new System.Drawing.Point(288, 244);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(82, 13);
            this.label35.TabIndex = 149;
            this.label35.Text = "Final Coil Temp.";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.BackColor = System.Drawing.Color.Transparent;
            this.label23.Location = new System.Drawing.Point(288, 220);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(84, 13);
            this.label23.TabIndex = 148;
            this.label23.Text = "Min Bus Voltage";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.BackColor = System.Drawing.Color.Transparent;
            this.label24.Location = new System.Drawing.Point(288, 196);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(97, 13);
            this.label24.TabIndex = 147;
            this.label24.Text = "Continuous Current";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.BackColor = System.Drawing.Color.Transparent;
            this.label25.Location = new System.Drawing.Point(288, 172);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(69, 13);
            this.label25.TabIndex = 146;
            this.label25.Text = "Peak Current";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.BackColor = System.Drawing.Color.Transparent;
            this.label26.Location = new System.Drawing.Point(288, 148);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(95, 13);
            this.label26.TabIndex = 145;
            this.label26.Text = "Total RMS Torque";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.BackColor = System.Drawing.Color.Transparent;
            this.label31.Location = new System.Drawing.Point(288, 124);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(94, 13);
            this.label31.TabIndex = 140;
            this.label31.Text = "Peak Acceleration";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.BackColor = System.Drawing.Color.Transparent;
            this.label32.Location = new System.Drawing.Point(288, 100);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(95, 13);
            this.label32.TabIndex = 139;
            this.label32.Text = "Max Rotary Speed";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.BackColor = System.Drawing.Color.Transparent;
            this.label34.Location = new System.Drawing.Point(288, 76);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(82, 13);
            this.label34.TabIndex = 137;
            this.label34.Text = "Total Seq. Time";
            // 
            // mechEfficiencyEntry
            // 
            this.mechEfficiencyEntry.AllowNegatives = false;
            this.mechEfficiencyEntry.BaseValue = 0.9500000000000001D;
            this.mechEfficiencyEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSource, "MechanicalEfficiency", true));
            this.mechEfficiencyEntry.Location = new System.Drawing.Point(96, 120);
            this.mechEfficiencyEntry.MakeReadOnly = false;
            this.mechEfficiencyEntry.Name = "mechEfficiencyEntry";
            this.mechEfficiencyEntry.ReadOnly = true;
            this.mechEfficiencyEntry.Size = new System.Drawing.Size(176, 21);
            this.mechEfficiencyEntry.TabIndex = 4;
            this.mechEfficiencyEntry.UpdateValueWithUnits = false;
            this.mechEfficiencyEntry.Value = this.sequenceData.MechanicalEfficiency;
            // 
            // ambientTemperatureEntry
            // 
            this.ambientTemperatureEntry.AllowNegatives = true;
            this.ambientTemperatureEntry.BaseValue = 20D;
            this.ambientTemperatureEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSource, "AmbientTemperature", true));
            this.ambientTemperatureEntry.Location = new System.Drawing.Point(96, 96);
            this.ambientTemperatureEntry.MakeReadOnly = false;
            this.ambientTemperatureEntry.Name = "ambientTemperatureEntry";
            this.ambientTemperatureEntry.ReadOnly = true;
            this.ambientTemperatureEntry.Size = new System.Drawing.Size(176, 21);
            this.ambientTemperatureEntry.TabIndex = 3;
            this.ambientTemperatureEntry.UpdateValueWithUnits = false;
            this.ambientTemperatureEntry.Value = this.sequenceData.AmbientTemperature;
            // 
            // rollingFrictionEntry
            // 
            this.rollingFrictionEntry.AllowNegatives = false;
            this.rollingFrictionEntry.BaseValue = 0D;
            this.rollingFrictionEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSource, "RollingFriction", true));
            this.rollingFrictionEntry.Location = new System.Drawing.Point(96, 72);
            this.rollingFrictionEntry.MakeReadOnly = false;
            this.rollingFrictionEntry.Name = "rollingFrictionEntry";
            this.rollingFrictionEntry.ReadOnly = true;
            this.rollingFrictionEntry.Size = new System.Drawing.Size(176, 21);
            this.rollingFrictionEntry.TabIndex = 2;
            this.rollingFrictionEntry.UpdateValueWithUnits = false;
            this.rollingFrictionEntry.Value = this.sequenceData.RollingFriction;
            // 
            // coolingComboBox
            // 
            this.coolingComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.coolingComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.coolingComboBox.DisplayMember = "Value";
            this.coolingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.coolingComboBox.FormattingEnabled = true;
            this.coolingComboBox.Location = new System.Drawing.Point(96, 144);
            this.coolingComboBox.Name = "coolingComboBox";
            this.coolingComboBox.Size = new System.Drawing.Size(88, 21);
            this.coolingComboBox.TabIndex = 5;
            this.coolingComboBox.ValueMember = "Key";
            this.coolingComboBox.SelectedIndexChanged += new System.EventHandler(this.coolingComboBox_SelectedIndexChanged);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.BackColor = System.Drawing.Color.Transparent;
            this.label22.Location = new System.Drawing.Point(9, 148);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(42, 13);
            this.label22.TabIndex = 167;
            this.label22.Text = "Cooling";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.BackColor = System.Drawing.Color.Transparent;
            this.label21.Location = new System.Drawing.Point(9, 124);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(86, 13);
            this.label21.TabIndex = 166;
            this.label21.Text = "Mech. Efficiency";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.BackColor = System.Drawing.Color.Transparent;
            this.label20.Location = new System.Drawing.Point(9, 100);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(78, 13);
            this.label20.TabIndex = 165;
            this.label20.Text = "Ambient Temp.";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.BackColor = System.Drawing.Color.Transparent;
            this.label19.Location = new System.Drawing.Point(9, 76);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(76, 13);
            this.label19.TabIndex = 164;
            this.label19.Text = "Rolling Friction";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label37.Location = new System.Drawing.Point(288, 48);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(51, 13);
            this.label37.TabIndex = 174;
            this.label37.Text = "Outputs";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label36.Location = new System.Drawing.Point(8, 48);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(42, 13);
            this.label36.TabIndex = 173;
            this.label36.Text = "Inputs";
            // 
            // EntryPageRotarySequence
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label37);
            this.Controls.Add(this.label36);
            this.Controls.Add(this.mechEfficiencyEntry);
            this.Controls.Add(this.ambientTemperatureEntry);
            this.Controls.Add(this.rollingFrictionEntry);
            this.Controls.Add(this.coolingComboBox);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.finalCoilTemperatureEntry);
            this.Controls.Add(this.minBusVoltageEntry);
            this.Controls.Add(this.continuousCurrentEntry);
            this.Controls.Add(this.peakCurrentEntry);
            this.Controls.Add(this.totalRmsTorqueEntry);
            this.Controls.Add(this.peakAccelerationEntry);
            this.Controls.Add(this.maxSpeedEntry);
            this.Controls.Add(this.moveTimeEntry);
            this.Controls.Add(this.label35);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.label31);
            this.Controls.Add(this.label32);
            this.Controls.Add(this.label34);
            this.Name = "EntryPageRotarySequence";
            this.Controls.SetChildIndex(this.label34, 0);
            this.Controls.SetChildIndex(this.label32, 0);
            this.Controls.SetChildIndex(this.label31, 0);
            this.Controls.SetChildIndex(this.label26, 0);
            this.Controls.SetChildIndex(this.label25, 0);
            this.Controls.SetChildIndex(this.label24, 0);
            this.Controls.SetChildIndex(this.label23, 0);
            this.Controls.SetChildIndex(this.label35, 0);
            this.Controls.SetChildIndex(this.moveTimeEntry, 0);
            this.Controls.SetChildIndex(this.maxSpeedEntry, 0);
            this.Controls.SetChildIndex(this.peakAccelerationEntry, 0);
            this.Controls.SetChildIndex(this.totalRmsTorqueEntry, 0);
            this.Controls.SetChildIndex(this.peakCurrentEntry, 0);
            this.Controls.SetChildIndex(this.continuousCurrentEntry, 0);
            this.Controls.SetChildIndex(this.minBusVoltageEntry, 0);
            this.Controls.SetChildIndex(this.finalCoilTemperatureEntry, 0);
            this.Controls.SetChildIndex(this.label19, 0);
            this.Controls.SetChildIndex(this.label20, 0);
            this.Controls.SetChildIndex(this.label21, 0);
            this.Controls.SetChildIndex(this.label22, 0);
            this.Controls.SetChildIndex(this.coolingComboBox, 0);
            this.Controls.SetChildIndex(this.rollingFrictionEntry, 0);
            this.Controls.SetChildIndex(this.ambientTemperatureEntry, 0);
            this.Controls.SetChildIndex(this.mechEfficiencyEntry, 0);
            this.Controls.SetChildIndex(this.label36, 0);
            this.Controls.SetChildIndex(this.label37, 0);
            this.Controls.SetChildIndex(this.typeLabel, 0);
            this.Controls.SetChildIndex(this.nameTextBox, 0);
            this.Controls.SetChildIndex(this.commentsTextBox, 0);
            this.Controls.SetChildIndex(this.commentsLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
