/*
 * Shows a LinearMotorData's values as read-only entries, each bound through one BindingSource to a
 * property of that data. The constructor builds the entries around an empty placeholder object,
 * and assigning Motor later points the same BindingSource at another object, so the existing
 * entries show its values without being rebuilt.
 */
using System.Windows.Forms;

namespace Garvaren.MotorSizer.Sequences_Linear
{
    /// <summary>
    /// User control which displays a linear motor object.
    /// </summary>
    public class DisplayControlLinearMotor : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Starts as an empty LinearMotorData held in components, so the bindings have a source
        /// before Motor is set.
        /// </summary>
        private LinearMotorData motor;
        private BindingSource motorDataBindingSource;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DisplayControlLinearMotor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Property for selecting the motor to display.
        /// </summary>
        public LinearMotorData Motor
        {
            get
            {
                return motor;
            }
            set
            {
                motor = value;
                motorDataBindingSource.DataSource = motor;
                // Passing false tells the bindings the property list is unchanged, so every entry
                // simply rereads its value from the new object.
                motorDataBindingSource.ResetBindings(false);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposes the placeholder motor and the BindingSource created with the container;
                // a motor assigned through Motor was not added to it.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds one labelled, read-only entry per row, 24 pixels apart, each bound to the
        /// LinearMotorData property of the same row.
        /// </summary>
        private void InitializeComponent()
        {
            string[,] entries = {
                { "Peak Force", "PeakForce" },
                { "Continuous Force", "ContinuousForce" },
                { "Force Constant", "ForceConstant" },
                { "Motor Constant", "MotorConstant" },
                { "Back EMF", "BackEmfConstant" },
                { "Hot Coil Resistance", "CoilResistance" },
                { "Thermal Resistance", "ThermalResistance" },
                { "Coil Mass", "CoilMass" },
                { "Coil Length", "CoilLength" },
                { "Moving Mass", "CarriageMass" },
                { "Total Stage Mass", "StageMass" } };
            this.components = new System.ComponentModel.Container();
            this.motor = new LinearMotorData(this.components);
            this.motorDataBindingSource = new BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.motorDataBindingSource)).BeginInit();
            this.SuspendLayout();
            this.motorDataBindingSource.DataSource = this.motor;
            for (int i = 0; i < entries.GetLength(0); i++)
            {
                Label label = new Label();
                label.AutoSize = true;
                label.Location = new System.Drawing.Point(0, 6 + 24 * i);
                label.Text = entries[i, 0];
                TypedEntryControl entry = new TypedEntryControl();
                entry.DataBindings.Add(new Binding("Value", this.motorDataBindingSource, entries[i, 1], true));
                entry.Location = new System.Drawing.Point(104, 2 + 24 * i);
                entry.Name = char.ToLower(entries[i, 1][0]) + entries[i, 1].Substring(1) + "Entry";
                entry.ReadOnly = true;
                entry.Size = new System.Drawing.Size(176, 21);
                entry.TabIndex = i;
                this.Controls.Add(entry);
                this.Controls.Add(label);
            }
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "DisplayControlLinearMotor";
            this.Size = new System.Drawing.Size(282, 289);
            ((System.ComponentModel.ISupportInitialize)(this.motorDataBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
