namespace Garvaren.MotorSizer.Sequences_Linear
{
    partial class DisplayControlRotaryMotor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.motor = new RotaryMotorData(this.components);
            this.motorDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.rotaryStageMassEntry = new TypedEntryControl();
            this.label14 = new System.Windows.Forms.Label();
            this.carriageInertiaEntry = new TypedEntryControl();
            this.label15 = new System.Windows.Forms.Label();
            this.rotorInertiaEntry = new TypedEntryControl();
            this.thermalResistanceRotaryEntry = new TypedEntryControl();
            this.coilResistanceRotaryEntry = new TypedEntryControl();
            this.backEmfRotaryEntry = new TypedEntryControl();
            this.motorConstantRotaryEntry = new TypedEntryControl();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.peakTorqueEntry = new TypedEntryControl();
            this.continuousTorqueEntry = new TypedEntryControl();
            this.torqueConstantEntry = new TypedEntryControl();
            ((System.ComponentModel.ISupportInitialize)(this.motorDataBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // motor
            // 
            this.motor.Cooling = Cooling.NoCooling;
            this.motor.Motor = null;
            this.motor.MovementType = MovementType.Rotary;
            this.motor.Stage = null;
            // 
            // motorDataBindingSource
            // 
            this.motorDataBindingSource.DataSource = this.motor;
            this.motorDataBindingSource.Position = 0;
            // 
            // rotaryStageMassEntry
            // 
            this.rotaryStageMassEntry.BaseValue = 0D;
            this.rotaryStageMassEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.motorDataBindingSource, "StageMass", true));
            this.rotaryStageMassEntry.Location = new System.Drawing.Point(104, 242);
            this.rotaryStageMassEntry.MakeReadOnly = false;
            this.rotaryStageMassEntry.Name = "rotaryStageMassEntry";
            this.rotaryStageMassEntry.ReadOnly = true;
            this.rotaryStageMassEntry.Size = new System.Drawing.Size(176, 21);
            this.rotaryStageMassEntry.TabIndex = 127;
            this.rotaryStageMassEntry.UpdateValueWithUnits = true;
            this.rotaryStageMassEntry.Value = null;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(0, 246);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(90, 13);
            this.label14.TabIndex = 128;
            this.label14.Text = "Total Stage Mass";
            // 
            // carriageInertiaEntry
            // 
            this.carriageInertiaEntry.BaseValue = 0D;
            this.carriageInertiaEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.motorDataBindingSource, "CarriageInertia", true));
            this.carriageInertiaEntry.Location = new System.Drawing.Point(104, 218);
            this.carriageInertiaEntry.MakeReadOnly = false;
            this.carriageInertiaEntry.Name = "carriageInertiaEntry";
            this.carriageInertiaEntry.ReadOnly = true;
            this.carriageInertiaEntry.Size = new System.Drawing.Size(176, 21);
            this.carriageInertiaEntry.TabIndex = 113;
            this.carriageInertiaEntry.UpdateValueWithUnits = true;
            this.carriageInertiaEntry.Value = null;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(0, 222);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(74, 13);
            this.label15.TabIndex = 124;
            this.label15.Text = "Moving Inertia";
            // 
            // rotorInertiaEntry
            // 
            this.rotorInertiaEntry.BaseValue = 0D;
            this.rotorInertiaEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.motorDataBindingSource, "RotorInertia", true));
            this.rotorInertiaEntry.Location = new System.Drawing.Point(104, 170);
            this.rotorInertiaEntry.MakeReadOnly = false;
            this.rotorInertiaEntry.Name = "rotorInertiaEntry";
            this.rotorInertiaEntry.ReadOnly = true;
            this.rotorInertiaEntry.Size = new System.Drawing.Size(176, 21);
            this.rotorInertiaEntry.TabIndex = 111;
            this.rotorInertiaEntry.UpdateValueWithUnits = true;
            this.rotorInertiaEntry.Value = null;
            // 
            // thermalResistanceRotaryEntry
            // 
            this.thermalResistanceRotaryEntry.BaseValue = 0D;
            this.thermalResistanceRotaryEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.motorDataBindingSource, "ThermalResistance", true));
            this.thermalResistanceRotaryEntry.Location = new System.Drawing.Point(104, 146);
            this.thermalResistanceRotaryEntry.MakeReadOnly = false;
            this.thermalResistanceRotaryEntry.Name = "thermalResistanceRotaryEntry";
            this.thermalResistanceRotaryEntry.ReadOnly = true;
            this.thermalResistanceRotaryEntry.Size = new System.Drawing.Size(176, 21);
            this.thermalResistanceRotaryEntry.TabIndex = 110;
            this.thermalResistanceRotaryEntry.UpdateValueWithUnits = true;
            this.thermalResistanceRotaryEntry.Value = null;
            // 
            // coilResistanceRotaryEntry
            // 
            this.coilResistanceRotaryEntry.BaseValue = 0D;
            this.coilResistanceRotaryEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.motorDataBindingSource, "CoilResistance", true));
            this.coilResistanceRotaryEntry.Location = new System.Drawing.Point(104, 122);
            this.coilResistanceRotaryEntry.MakeReadOnly = false;
            this.coilResistanceRotaryEntry.Name = "coilResistanceRotaryEntry";
            this.coilResistanceRotaryEntry.ReadOnly = true;
            this.coilResistanceRotaryEntry.Size = new System.Drawing.Size(176, 21);
            this.coilResistanceRotaryEntry.TabIndex = 109;
            this.coilResistanceRotaryEntry.UpdateValueWithUnits = true;
            this.coilResistanceRotaryEntry.Value = null;
            // 
            // backEmfRotaryEntry
            // 
            this.backEmfRotaryEntry.BaseValue = 0D;
            this.backEmfRotaryEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.motorDataBindingSource, "BackEmfConstant", true));
            this.backEmfRotaryEntry.Location = new System.Drawing.Point(104, 98);
            this.backEmfRotaryEntry.MakeReadOnly = false;
            this.backEmfRotaryEntry.Name = "backEmfRotaryEntry";
            this.backEmfRotaryEntry.ReadOnly = true;
            this.backEmfRotaryEntry.Size = new System.Drawing.Size(176, 21);
            this.backEmfRotaryEntry.TabIndex = 108;
            this.backEmfRotaryEntry.UpdateValueWithUnits = true;
            this.backEmfRotaryEntry.Value = null;
            // 
            // motorConstantRotaryEntry
            // 
            this.motorConstantRotaryEntry.BaseValue = 0D;
            this.motorConstantRotaryEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.motorDataBindingSource, "MotorConstant", true));
            this.motorConstantRotaryEntry.Location = new System.Drawing.Point(104, 74);
            this.motorConstantRotaryEntry.MakeReadOnly = false;
            this.motorConstantRotaryEntry.Name = "motorConstantRotaryEntry";
            this.motorConstantRotaryEntry.ReadOnly = true;
            this.motorConstantRotaryEntry.Size = new System.Drawing.Size(176, 21);
            this.motorConstantRotaryEntry.TabIndex = 107;
            this.motorConstantRotaryEntry.UpdateValueWithUnits = true;
            this.motorConstantRotaryEntry.Value = null;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(0, 6);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(69, 13);
            this.label24.TabIndex = 115;
            this.label24.Text = "Peak Torque";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(0, 30);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(97, 13);
            this.label23.TabIndex = 116;
            this.label23.Text = "Continuous Torque";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(0, 54);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(86, 13);
            this.label22.TabIndex = 117;
            this.label22.Text = "Torque Constant";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(0, 78);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(79, 13);
            this.label21.TabIndex = 118;
            this.label21.Text = "Motor Constant";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(0, 102);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(57, 13);
            this.label20.TabIndex = 119;
            this.label20.Text = "Back EMF";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(0, 126);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(80, 13);
            this.label19.TabIndex = 120;
            this.label19.Text = "Hot Coil Resistance";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(0, 150);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(101, 13);
            this.label18.TabIndex = 121;
            this.label18.Text = "Thermal Resistance";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(0, 174);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(65, 13);
            this.label17.TabIndex = 122;
            this.label17.Text = "Rotor Inertia";
            // 
            // peakTorqueEntry
            // 
            this.peakTorqueEntry.BaseValue = 0D;
            this.peakTorqueEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.motorDataBindingSource, "PeakTorque", true));
            this.peakTorqueEntry.Location = new System.Drawing.Point(104, 2);
            this.peakTorqueEntry.MakeReadOnly = false;
            this.peakTorqueEntry.Name = "peakTorqueEntry";
            this.peakTorqueEntry.ReadOnly = true;
            this.peakTorqueEntry.Size = new System.Drawing.Size(176, 21);
            this.peakTorqueEntry.TabIndex = 104;
            this.peakTorqueEntry.UpdateValueWithUnits = true;
            this.peakTorqueEntry.Value = null;
            // 
            // continuousTorqueEntry
            // 
            this.continuousTorqueEntry.BaseValue = 0D;
            this.continuousTorqueEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.motorDataBindingSource, "ContinuousTorque", true));
            this.continuousTorqueEntry.Location = new System.Drawing.Point(104, 26);
            this.continuousTorqueEntry.MakeReadOnly = false;
            this.continuousTorqueEntry.Name = "continuousTorqueEntry";
            this.continuousTorqueEntry.ReadOnly = true;
            this.continuousTorqueEntry.Size = new System.Drawing.Size(176, 21);
            this.continuousTorqueEntry.TabIndex = 105;
            this.continuousTorqueEntry.UpdateValueWithUnits = true;
            this.continuousTorqueEntry.Value = null;
            // 
            // torqueConstantEntry
            // 
            this.torqueConstantEntry.BaseValue = 0D;
            this.torqueConstantEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.motorDataBindingSource, "TorqueConstant", true));
            this.torqueConstantEntry.Location = new System.Drawing.Point(104, 50);
            this.torqueConstantEntry.MakeReadOnly = false;
            this.torqueConstantEntry.Name = "torqueConstantEntry";
            this.torqueConstantEntry.ReadOnly = true;
            this.torqueConstantEntry.Size = new System.Drawing.Size(176, 21);
            this.torqueConstantEntry.TabIndex = 106;
            this.torqueConstantEntry.UpdateValueWithUnits = true;
            this.torqueConstantEntry.Value = null;
            // 
            // DisplayControlRotaryMotor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rotaryStageMassEntry);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.carriageInertiaEntry);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.rotorInertiaEntry);
            this.Controls.Add(this.thermalResistanceRotaryEntry);
            this.Controls.Add(this.coilResistanceRotaryEntry);
            this.Controls.Add(this.backEmfRotaryEntry);
            this.Controls.Add(this.motorConstantRotaryEntry);
            this.Controls.Add(this.torqueConstantEntry);
            this.Controls.Add(this.continuousTorqueEntry);
            this.Controls.Add(this.peakTorqueEntry);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.label24);
            this.Name = "DisplayControlRotaryMotor";
            this.Size = new System.Drawing.Size(282, 264);
            ((System.ComponentModel.ISupportInitialize)(this.motorDataBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private RotaryMotorData motor;
        private System.Windows.Forms.BindingSource motorDataBindingSource;
        private TypedEntryControl rotaryStageMassEntry;
        private System.Windows.Forms.Label label14;
        private TypedEntryControl carriageInertiaEntry;
        private System.Windows.Forms.Label label15;
        private TypedEntryControl rotorInertiaEntry;
        private TypedEntryControl thermalResistanceRotaryEntry;
        private TypedEntryControl coilResistanceRotaryEntry;
        private TypedEntryControl backEmfRotaryEntry;
        private TypedEntryControl motorConstantRotaryEntry;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private TypedEntryControl peakTorqueEntry;
        private TypedEntryControl continuousTorqueEntry;
        private TypedEntryControl torqueConstantEntry;
    }
}
