using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;


namespace Garvaren.MotorSizer.Sequences_Linear
{
    /// <summary>
    /// Shows a BallScrewMotorData read-only: every entry is bound to one property of it through
    /// motorDataBindingSource.
    /// </summary>
    public class DisplayControlBallScrewMotor : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The instance made in InitializeComponent belongs to components and is disposed with this
        /// control; one assigned through Motor is not added there.
        /// </summary>
        private BallScrewMotorData motor;
        private System.Windows.Forms.BindingSource motorDataBindingSource;
        private TypedEntryControl rotaryStageMassEntry;
        private System.Windows.Forms.Label label14;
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
        private TypedEntryControl screwPitchEntry;
        private System.Windows.Forms.Label label3;
        private TypedEntryControl screwLengthEntry;
        private System.Windows.Forms.Label label2;
        private TypedEntryControl screwDiameterEntry;
        private System.Windows.Forms.Label label1;
        private TypedEntryControl carriageMassEntry;
        private System.Windows.Forms.Label label31;

        public DisplayControlBallScrewMotor()
        {
            InitializeComponent();
        }

        public BallScrewMotorData Motor
        {
            get { return this.motor; }
            set 
            { 
                // Reassigning the same instance leaves DataSource unchanged, so
                // ResetBindings(false) makes every bound entry re-read its value; false re-reads
                // values only, not the property list.
                this.motor = value; 
                motorDataBindingSource.DataSource = this.motor; 
                motorDataBindingSource.ResetBindings(false);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds motor and motorDataBindingSource, so both are released only on an
            // explicit dispose, not from the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.motor = new Garvaren.MotorSizer.BallScrewMotorData(this.components);
            this.motorDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.rotaryStageMassEntry = new Garvaren.MotorSizer.TypedEntryControl();
            this.label14 = new System.Windows.Forms.Label();
            this.rotorInertiaEntry = new Garvaren.MotorSizer.TypedEntryControl();
            this.thermalResistanceRotaryEntry = new Garvaren.MotorSizer.TypedEntryControl();
            this.coilResistanceRotaryEntry = new Garvaren.MotorSizer.TypedEntryControl();
            this.backEmfRotaryEntry = new Garvaren.MotorSizer.TypedEntryControl();
            this.motorConstantRotaryEntry = new Garvaren.MotorSizer.TypedEntryControl();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.peakTorqueEntry = new Garvaren.MotorSizer.TypedEntryControl();
            this.continuousTorqueEntry = new Garvaren.MotorSizer.TypedEntryControl();
            this.torqueConstantEntry = new Garvaren.MotorSizer.TypedEntryControl();
            this.screwPitchEntry = new Garvaren.MotorSizer.TypedEntryControl();
            this.label3 = new System.Windows.Forms.Label();
            this.screwLengthEntry = new Garvaren.MotorSizer.TypedEntryControl();
            this.label2 = new System.Windows.Forms.Label();
            this.screwDiameterEntry = new Garvaren.MotorSizer.TypedEntryControl();
            this.label1 = new System.Windows.Forms.Label();
            this.carriageMassEntry = new Garvaren.MotorSizer.TypedEntryControl();
            this.label31 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.motorDataBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // motor
            // 
            this.motor.Cooling = Garvaren.MotorSizer.Cooling.NoCooling;
            this.motor.Motor = null;
            this.motor.MovementType = Garvaren.MotorSizer.MovementType.BallScrew;
            this.motor.ScrewDiameter = null;
            this.motor.ScrewLength = null;
            this.motor.ScrewPitch = null;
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
            this.rotaryStageMassEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", motorDataBindingSource, "StageMass", true));
            this.rotaryStageMassEntry.Location = new System.Drawing.Point(104, 292);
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
            this.label14.Location = new System.Drawing.Point(0, 296);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(90, 13);
            this.label14.TabIndex = 128;
            this.label14.Text = "Total Stage Mass";
            // 
            // rotorInertiaEntry
            // 

            this.rotorInertiaEntry.BaseValue = 0D;
            this.rotorInertiaEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", motorDataBindingSource, "RotorInertia", true));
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
            this.thermalResistanceRotaryEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", motorDataBindingSource, "ThermalResistance", true));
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
            this.coilResistanceRotaryEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", motorDataBindingSource, "CoilResistance", true));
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
            this.backEmfRotaryEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", motorDataBindingSource, "BackEmfConstant", true));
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
            this.motorConstantRotaryEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", motorDataBindingSource, "MotorConstant", true));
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
            this.peakTorqueEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", motorDataBindingSource, "PeakTorque", true));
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
            this.continuousTorqueEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", motorDataBindingSource, "ContinuousTorque", true));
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
            this.torqueConstantEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", motorDataBindingSource, "TorqueConstant", true));
            this.torqueConstantEntry.Location = new System.Drawing.Point(104, 50);
            this.torqueConstantEntry.MakeReadOnly = false;
            this.torqueConstantEntry.Name = "torqueConstantEntry";
            this.torqueConstantEntry.ReadOnly = true;
            this.torqueConstantEntry.Size = new System.Drawing.Size(176, 21);
            this.torqueConstantEntry.TabIndex = 106;
            this.torqueConstantEntry.UpdateValueWithUnits = true;
            this.torqueConstantEntry.Value = null;
            // 
            // screwPitchEntry
            // 
            this.screwPitchEntry.BackColor = System.Drawing.Color.Transparent;

            this.screwPitchEntry.BaseValue = 0D;
            this.screwPitchEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", motorDataBindingSource, "ScrewPitch", true));
            this.screwPitchEntry.Location = new System.Drawing.Point(104, 268);
            this.screwPitchEntry.MakeReadOnly = false;
            this.screwPitchEntry.Name = "screwPitchEntry";
            this.screwPitchEntry.ReadOnly = true;
            this.screwPitchEntry.Size = new System.Drawing.Size(176, 21);
            this.screwPitchEntry.TabIndex = 192;
            this.screwPitchEntry.UpdateValueWithUnits = true;
            this.screwPitchEntry.Value = null;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(0, 272);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 13);
            this.label3.TabIndex = 193;
            this.label3.Text = "Screw Pitch";
            // 
            // screwLengthEntry
            // 
            this.screwLengthEntry.BackColor = System.Drawing.Color.Transparent;

            this.screwLengthEntry.BaseValue = 0D;
            this.screwLengthEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", motorDataBindingSource, "ScrewLength", true));
            this.screwLengthEntry.Location = new System.Drawing.Point(104, 244);
            this.screwLengthEntry.MakeReadOnly = false;
            this.screwLengthEntry.Name = "screwLengthEntry";
            this.screwLengthEntry.ReadOnly = true;
            this.screwLengthEntry.Size = new System.Drawing.Size(176, 21);
            this.screwLengthEntry.TabIndex = 190;
            this.screwLengthEntry.UpdateValueWithUnits = true;
            this.screwLengthEntry.Value = null;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(0, 248);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 13);
            this.label2.TabIndex = 191;
            this.label2.Text = "Screw Length";
            // 
            // screwDiameterEntry
            // 
            this.screwDiameterEntry.BackColor = System.Drawing.Color.Transparent;

            this.screwDiameterEntry.BaseValue = 0D;
            this.screwDiameterEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", motorDataBindingSource, "ScrewDiameter", true));
            this.screwDiameterEntry.Location = new System.Drawing.Point(104, 220);
            this.screwDiameterEntry.MakeReadOnly = false;
            this.screwDiameterEntry.Name = "screwDiameterEntry";
            this.screwDiameterEntry.ReadOnly = true;
            this.screwDiameterEntry.Size = new System.Drawing.Size(176, 21);
            this.screwDiameterEntry.TabIndex = 188;
            this.screwDiameterEntry.UpdateValueWithUnits = true;
            this.screwDiameterEntry.Value = null;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(0, 224);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 13);
            this.label1.TabIndex = 189;
            this.label1.Text = "Screw Diameter";
            // 
            // carriageMassEntry
            // 
            this.carriageMassEntry.BackColor = System.Drawing.Color.Transparent;

            this.carriageMassEntry.BaseValue = 0D;
            this.carriageMassEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", motorDataBindingSource, "CarriageMass", true));
            this.carriageMassEntry.Location = new System.Drawing.Point(104, 196);
            this.carriageMassEntry.MakeReadOnly = false;
            this.carriageMassEntry.Name = "carriageMassEntry";
            this.carriageMassEntry.ReadOnly = true;
            this.carriageMassEntry.Size = new System.Drawing.Size(176, 21);
            this.carriageMassEntry.TabIndex = 186;
            this.carriageMassEntry.UpdateValueWithUnits = true;
            this.carriageMassEntry.Value = null;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.BackColor = System.Drawing.Color.Transparent;
            this.label31.Location = new System.Drawing.Point(0, 200);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(70, 13);
            this.label31.TabIndex = 187;
            this.label31.Text = "Moving Mass";
            // 
            // DisplayControlBallScrewMotor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.screwPitchEntry);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.screwLengthEntry);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.screwDiameterEntry);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.carriageMassEntry);
            this.Controls.Add(this.label31);
            this.Controls.Add(this.rotaryStageMassEntry);
            this.Controls.Add(this.label14);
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
            this.Name = "DisplayControlBallScrewMotor";
            this.Size = new System.Drawing.Size(282, 321);
            ((System.ComponentModel.ISupportInitialize)(this.motorDataBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
