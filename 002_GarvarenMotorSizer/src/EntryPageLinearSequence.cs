/*
 * A Windows Forms entry page that edits one linear movement sequence through data binding and
 * prints a landscape summary of it. The designer setup binds the name, comment, input and output
 * controls to bindingSource. ShowPage later points that source at the sequence node being shown.
 * The constructor fills the cooling list and ties the stacked-mass display to the current item of
 * axesToStackBindingSource, so it follows the stacked-axis combo. Print reads sequenceData, so it
 * depends on ShowPage having run first, and HidePage clears that field. Print lays out, in order,
 * a footer, a title, rotated move names, input and output lists, a per-move grid, the table lines
 * and a plot below the table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using Infragistics.Win.UltraWinTree;
using System.Drawing.Printing;

namespace Garvaren.MotorSizer
{
	/// <summary>
	/// Summary description for EntryPageLinearSequence.
	/// </summary>
	public class EntryPageLinearSequence : EntryPageBase
	{
		/// <summary>
		/// The designer builds an empty instance so every binding has a source before a page is
		/// shown. ShowPage replaces it with the node being edited, and HidePage sets it to null.
		/// </summary>
		private LinearSequenceData sequenceData;

		#region Windows Forms Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components;

        /// <summary>
        /// Source for every control tied to the shown sequence. ShowPage swaps its DataSource and
        /// resets it, so the controls never need to be rebound one by one.
        /// </summary>
        private BindingSource bindingSource;

        private TypedEntryControl finalCoilTemperatureEntry;
        private TypedEntryControl minBusVoltageEntry;
        private TypedEntryControl continuousCurrentEntry;
        private TypedEntryControl peakCurrentEntry;
        private TypedEntryControl totalRmsForceEntry;
        private TypedEntryControl peakAccelerationEntry;
        private TypedEntryControl maxSpeedEntry;
        private TypedEntryControl moveTimeEntry;
        private Label label35;
        private Label label23;
        private Label label24;
        private Label label25;
        private Label label26;
        private Label label31;
        private Label label32;
        private Label label34;
        private TypedEntryControl mechEfficiencyEntry;
        private TypedEntryControl ambientTemperatureEntry;
        private TypedEntryControl dynamicFrictionEntry;
        private TypedEntryControl staticFrictionEntry;
        private ComboBox coolingComboBox;
        private Label label22;
        private Label label21;
        private Label label20;
        private Label label19;
        private Label label18;
        private Label label37;
        private Label label36;
        private ComboBox stackedAxisComboBox;
        private Label label1;
        private Label label2;
        private TypedEntryControl stackedAxisMassEntry;
        private Label label3;
        /// <summary>
        /// Holds the axes that may be stacked on this one. The stacked-axis combo takes its items
        /// from here, and the stacked-mass entry reads from its current item.
        /// </summary>
        private BindingSource axesToStackBindingSource;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Both binding sources were created with components as their container, so disposing
			// it releases them as well.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTree.Override override1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EntryPageLinearSequence));
            this.sequenceData = new Garvaren.MotorSizer.LinearSequenceData();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.finalCoilTemperatureEntry = new TypedEntryControl();
            this.minBusVoltageEntry = new TypedEntryControl();
            this.continuousCurrentEntry = new TypedEntryControl();
            this.peakCurrentEntry = new TypedEntryControl();
            this.totalRmsForceEntry = new TypedEntryControl();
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
            this.dynamicFrictionEntry = new TypedEntryControl();
            this.staticFrictionEntry = new TypedEntryControl();
            this.coolingComboBox = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.stackedAxisComboBox = new System.Windows.Forms.ComboBox();
            this.axesToStackBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.stackedAxisMassEntry = new TypedEntryControl();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axesToStackBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // commentsLabel
            // 
            this.commentsLabel.Location = new System.Drawing.Point(8, 280);
            // 
            // commentsTextBox
            // 
            this.commentsTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource, "Comment", true));
            this.commentsTextBox.Location = new System.Drawing.Point(104, 280);
            this.commentsTextBox.Size = new System.Drawing.Size(464, 224);
            // 
            // nameTextBox
            // 
            this.nameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource, "Name", true));
            this.nameTextBox.Location = new System.Drawing.Point(264, 8);
            this.nameTextBox.Size = new System.Drawing.Size(304, 20);
            // 
            // typeLabel
            // 
            this.typeLabel.Size = new System.Drawing.Size(251, 18);
            this.typeLabel.Text = "Linear Movement Sequence";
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
            this.finalCoilTemperatureEntry.BaseValue = 0;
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
            this.minBusVoltageEntry.BaseValue = 0;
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
            this.continuousCurrentEntry.BaseValue = 0;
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
            this.peakCurrentEntry.BaseValue = 0;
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
            // totalRmsForceEntry
            // 
            this.totalRmsForceEntry.AllowNegatives = true;
            this.totalRmsForceEntry.BaseValue = 0;
            this.totalRmsForceEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSource, "TotalRmsForce", true));
            this.totalRmsForceEntry.Location = new System.Drawing.Point(392, 144);
            this.totalRmsForceEntry.MakeReadOnly = false;
            this.totalRmsForceEntry.Name = "totalRmsForceEntry";
            this.totalRmsForceEntry.ReadOnly = false;
            this.totalRmsForceEntry.Size = new System.Drawing.Size(176, 21);
            this.totalRmsForceEntry.TabIndex = 9;
            this.totalRmsForceEntry.UpdateValueWithUnits = true;
            this.totalRmsForceEntry.Value = this.sequenceData.TotalRmsForce;
            // 
            // peakAccelerationEntry
            // 
            this.peakAccelerationEntry.AllowNegatives = true;
            this.peakAccelerationEntry.BaseValue = 0;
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
            this.maxSpeedEntry.BaseValue = 0;
            this.maxSpeedEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSource, "MaximumLinearSpeed", true));
            this.maxSpeedEntry.Location = new System.Drawing.Point(392, 96);
            this.maxSpeedEntry.MakeReadOnly = false;
            this.maxSpeedEntry.Name = "maxSpeedEntry";
            this.maxSpeedEntry.ReadOnly = false;
            this.maxSpeedEntry.Size = new System.Drawing.Size(176, 21);
            this.maxSpeedEntry.TabIndex = 7;
            this.maxSpeedEntry.UpdateValueWithUnits = true;
            this.maxSpeedEntry.Value = this.sequenceData.MaximumLinearSpeed;
            // 
            // moveTimeEntry
            // 
            this.moveTimeEntry.AllowNegatives = true;
            this.moveTimeEntry.BaseValue = 0;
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
            this.label26.Size = new System.Drawing.Size(88, 13);
            this.label26.TabIndex = 145;
            this.label26.Text = "Total RMS Force";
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
            this.label32.Size = new System.Drawing.Size(93, 13);
            this.label32.TabIndex = 139;
            this.label32.Text = "Max Linear Speed";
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
            this.mechEfficiencyEntry.Location = new System.Drawing.Point(104, 144);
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
            this.ambientTemperatureEntry.Location = new System.Drawing.Point(104, 120);
            this.ambientTemperatureEntry.MakeReadOnly = false;
            this.ambientTemperatureEntry.Name = "ambientTemperatureEntry";
            this.ambientTemperatureEntry.ReadOnly = true;
            this.ambientTemperatureEntry.Size = new System.Drawing.Size(176, 21);
            this.ambientTemperatureEntry.TabIndex = 3;
            this.ambientTemperatureEntry.UpdateValueWithUnits = false;
            this.ambientTemperatureEntry.Value = this.sequenceData.AmbientTemperature;
            // 
            // dynamicFrictionEntry
            // 
            this.dynamicFrictionEntry.AllowNegatives = false;
            this.dynamicFrictionEntry.BaseValue = 0;
            this.dynamicFrictionEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSource, "DynamicFrictionCoefficient", true));
            this.dynamicFrictionEntry.Location = new System.Drawing.Point(104, 96);
            this.dynamicFrictionEntry.MakeReadOnly = false;
            this.dynamicFrictionEntry.Name = "dynamicFrictionEntry";
            this.dynamicFrictionEntry.ReadOnly = true;
            this.dynamicFrictionEntry.Size = new System.Drawing.Size(176, 21);
            this.dynamicFrictionEntry.TabIndex = 2;
            this.dynamicFrictionEntry.UpdateValueWithUnits = false;
            this.dynamicFrictionEntry.Value = this.sequenceData.DynamicFrictionCoefficient;
            // 
            // staticFrictionEntry
            // 
            this.staticFrictionEntry.AllowNegatives = false;
            this.staticFrictionEntry.BaseValue = 0;
            this.staticFrictionEntry.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSource, "MaximumStaticFrictionForce", true));
            this.staticFrictionEntry.Location = new System.Drawing.Point(104, 72);
            this.staticFrictionEntry.MakeReadOnly = false;
            this.staticFrictionEntry.Name = "staticFrictionEntry";
            this.staticFrictionEntry.ReadOnly = true;
            this.staticFrictionEntry.Size = new System.Drawing.Size(176, 21);
            this.staticFrictionEntry.TabIndex = 1;
            this.staticFrictionEntry.UpdateValueWithUnits = false;
            this.staticFrictionEntry.Value = this.sequenceData.MaximumStaticFrictionForce;
            // 
            // coolingComboBox
            // 
            this.coolingComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.coolingComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.coolingComboBox.DisplayMember = "Value";
            this.coolingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.coolingComboBox.FormattingEnabled = true;
            this.coolingComboBox.Location = new System.Drawing.Point(104, 168);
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
            this.label22.Location = new System.Drawing.Point(8, 172);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(42, 13);
            this.label22.TabIndex = 167;
            this.label22.Text = "Cooling";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.BackColor = System.Drawing.Color.Transparent;
            this.label21.Location = new System.Drawing.Point(8, 148);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(86, 13);
            this.label21.TabIndex = 166;
            this.label21.Text = "Mech. Efficiency";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.BackColor = System.Drawing.Color.Transparent;
            this.label20.Location = new System.Drawing.Point(8, 124);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(78, 13);
            this.label20.TabIndex = 165;
            this.label20.Text = "Ambient Temp.";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.BackColor = System.Drawing.Color.Transparent;
            this.label19.Location = new System.Drawing.Point(8, 100);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(85, 13);
            this.label19.TabIndex = 164;
            this.label19.Text = "Dynamic Friction";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.BackColor = System.Drawing.Color.Transparent;
            this.label18.Location = new System.Drawing.Point(8, 76);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(94, 13);
            this.label18.TabIndex = 163;
            this.label18.Text = "Max Static Friction";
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
            // stackedAxisComboBox
            // 
            this.stackedAxisComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.stackedAxisComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.stackedAxisComboBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.bindingSource, "StackedAxis", true));
            this.stackedAxisComboBox.DataSource = this.axesToStackBindingSource;
            this.stackedAxisComboBox.DisplayMember = "Name";
            this.stackedAxisComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stackedAxisComboBox.FormattingEnabled = true;
            this.stackedAxisComboBox.Location = new System.Drawing.Point(104, 216);
            this.stackedAxisComboBox.Name = "stackedAxisComboBox";
            this.stackedAxisComboBox.Size = new System.Drawing.Size(176, 21);
            this.stackedAxisComboBox.TabIndex = 175;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(8, 220);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 176;
            this.label1.Text = "Stacked Axis";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(8, 200);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(188, 13);
            this.label2.TabIndex = 177;
            this.label2.Text = "If an axis is stacked on top of this one:";
            // 
            // stackedAxisMassEntry
            // 
            this.stackedAxisMassEntry.AllowNegatives = false;
            this.stackedAxisMassEntry.BaseValue = 0;
            this.stackedAxisMassEntry.Location = new System.Drawing.Point(104, 240);
            this.stackedAxisMassEntry.MakeReadOnly = false;
            this.stackedAxisMassEntry.Name = "stackedAxisMassEntry";
            this.stackedAxisMassEntry.ReadOnly = true;
            this.stackedAxisMassEntry.Size = new System.Drawing.Size(176, 21);
            this.stackedAxisMassEntry.TabIndex = 178;
            this.stackedAxisMassEntry.UpdateValueWithUnits = true;
            this.stackedAxisMassEntry.Value = null;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(8, 244);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 13);
            this.label3.TabIndex = 179;
            this.label3.Text = "Stacked Mass";
            // 
            // EntryPageLinearSequence
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.stackedAxisMassEntry);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.stackedAxisComboBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label36);
            this.Controls.Add(this.mechEfficiencyEntry);
            this.Controls.Add(this.label37);
            this.Controls.Add(this.ambientTemperatureEntry);
            this.Controls.Add(this.dynamicFrictionEntry);
            this.Controls.Add(this.staticFrictionEntry);
            this.Controls.Add(this.coolingComboBox);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.finalCoilTemperatureEntry);
            this.Controls.Add(this.minBusVoltageEntry);
            this.Controls.Add(this.continuousCurrentEntry);
            this.Controls.Add(this.peakCurrentEntry);
            this.Controls.Add(this.totalRmsForceEntry);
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
            this.Name = "EntryPageLinearSequence";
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
            this.Controls.SetChildIndex(this.totalRmsForceEntry, 0);
            this.Controls.SetChildIndex(this.peakCurrentEntry, 0);
            this.Controls.SetChildIndex(this.continuousCurrentEntry, 0);
            this.Controls.SetChildIndex(this.minBusVoltageEntry, 0);
            this.Controls.SetChildIndex(this.nameTextBox, 0);
            this.Controls.SetChildIndex(this.commentsTextBox, 0);
            this.Controls.SetChildIndex(this.finalCoilTemperatureEntry, 0);
            this.Controls.SetChildIndex(this.label18, 0);
            this.Controls.SetChildIndex(this.label19, 0);
            this.Controls.SetChildIndex(this.label20, 0);
            this.Controls.SetChildIndex(this.label21, 0);
            this.Controls.SetChildIndex(this.label22, 0);
            this.Controls.SetChildIndex(this.coolingComboBox, 0);
            this.Controls.SetChildIndex(this.staticFrictionEntry, 0);
            this.Controls.SetChildIndex(this.dynamicFrictionEntry, 0);
            this.Controls.SetChildIndex(this.ambientTemperatureEntry, 0);
            this.Controls.SetChildIndex(this.label37, 0);
            this.Controls.SetChildIndex(this.mechEfficiencyEntry, 0);
            this.Controls.SetChildIndex(this.label36, 0);
            this.Controls.SetChildIndex(this.typeLabel, 0);
            this.Controls.SetChildIndex(this.commentsLabel, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.stackedAxisComboBox, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.stackedAxisMassEntry, 0);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axesToStackBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        public EntryPageLinearSequence()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // The designer sets DisplayMember to "Value" and ValueMember to "Key", so
            // SelectedValue is each item's key, which the change handler casts to Cooling.
            coolingComboBox.DataSource = Utilities.CoolingStrings();
            // An empty list gives the combo and the mass binding something to bind to until
            // ShowPage supplies the real axes.
            this.axesToStackBindingSource.DataSource = new List<SequenceData>();
            // This binds to whichever axis is current in the axis list, not to the sequence.
            // Because the combo shares that list's position, choosing another axis changes the
            // mass shown.
            stackedAxisMassEntry.DataBindings.Add(new Binding("Value", axesToStackBindingSource, "MotorData.StageMass", true));
		}

        private void coolingComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This writes into whatever sequenceData holds at that moment. That is why ShowPage
            // must assign the field before it sets SelectedIndex.
            sequenceData.Cooling = (Cooling)coolingComboBox.SelectedValue;
        }

        public override void ShowPage(UltraTreeNode data)
        {
            // Any other node type is rejected with an ArgumentException naming the data parameter.
            if (data is LinearSequenceData)
            {
                // Shown before it is bound: under Mono a combo on a page that has never been shown
                // loses its bound choice.
                this.Dock = DockStyle.Fill;
                this.Show();
                this.sequenceData = (LinearSequenceData)data;

                // The parent node is cast to ProjectData and asked which axes this sequence may
                // stack. Passing false to the reset means only the values are reread, not the
                // schema.
                axesToStackBindingSource.DataSource = (sequenceData.Parent as ProjectData).GetAxesAvailableToStack(sequenceData);
                axesToStackBindingSource.ResetBindings(false);
                bindingSource.DataSource = sequenceData;
                // Passing true makes bound controls reread the property schema as well as the
                // values for the newly assigned sequence.
                bindingSource.ResetBindings(true);

                // Selecting by index requires the cooling list to be in the same order as the
                // numeric values of Cooling. The selection change fires the handler, which writes
                // the same value back into sequenceData.
                coolingComboBox.SelectedIndex = (int)sequenceData.Cooling;
            }
            else
            {
                throw new ArgumentException("Argument data expects a LinearSequenceData object.", "data");
            }
        }

        public override void HidePage()
        {
            // Dropping the reference leaves Print and the cooling handler without a sequence until
            // ShowPage is called again.
            this.sequenceData = null;

            this.Hide();
        }

        public override void Print(PrintPageEventArgs p)
        {
            // The precision setting becomes a general numeric format. For example, a precision of
            // 4 gives "g4", so 1234.567 prints as 1235.
            string numberFormat = "g" + Properties.Settings.Default.Precision;
            p.PageSettings.Landscape = true;

            Graphics g = p.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            float x = p.MarginBounds.Width;
            float y = p.MarginBounds.Height;
            // Bottom of the header band. It starts at 72 and only grows, to fit the title and the
            // rotated move names.
            float tableTop = 72;

            // Footer stamp
            string stampText = "Motor Sizer  -  Garvaren, Inc.";
            SizeF stampSize = g.MeasureString(stampText, PrintConstants.FooterFont, Convert.ToInt32(x), StringFormat.GenericTypographic);
            stampSize.Height = (float)Math.Ceiling(stampSize.Height);
            g.DrawString(stampText, PrintConstants.FooterFont, PrintConstants.TitleBrush, new RectangleF(new PointF(x - stampSize.Width, y - stampSize.Height), stampSize), StringFormat.GenericTypographic);
            // Shrinking y by the stamp height plus padding keeps the outer rectangle and
            // everything drawn later above the footer.
            y -= stampSize.Height + PrintConstants.Padding;
            g.DrawRectangle(PrintConstants.TableOutsidePen, 0, 0, x, y);

            float summaryHeight = y / 3;
            float summaryWidth = x / 2;
            float sequenceColumnWidth = summaryWidth / 3;
            // The page splits into a summary half, then a label column a third of that wide, then
            // move columns sharing the rest. With x = 1000 and 4 moves, each move column is 500 ×
            // 2/3 / 4 ≈ 83. With no moves this float division gives infinity, but every loop that
            // uses the width then runs zero times.
            float moveColumnWidth = summaryWidth * 2/3 / sequenceData.Moves.Count;
            float rowHeight = 25;

            List<MoveData> moves = sequenceData.Moves;

            // Title
            string titleText = "Sequence :";
            string valueText = this.sequenceData.Name;
            SizeF titleSize = this.MeasureString(titleText, summaryWidth/2 - PrintConstants.Padding, PrintConstants.TitleFont, g);
            SizeF valueSize = this.MeasureString(valueText, summaryWidth - titleSize.Width - PrintConstants.Padding*2, PrintConstants.TitleFont, g);
            this.DrawString(titleText, PrintConstants.Padding, 24, titleSize, PrintConstants.TitleFont, PrintConstants.TitleBrush, g);
            this.DrawString(valueText, titleSize.Width + PrintConstants.Padding * 2, 24, valueSize, PrintConstants.TitleFont, PrintConstants.TitleBrush, g);

            // The title is drawn at 24, so the band must reach 16 below the title's bottom. A
            // 20-high title gives 60, and the 72 start value still holds.
            tableTop = Math.Max(tableTop, 16 + 24 + Math.Max(titleSize.Height, valueSize.Height));

            //Move column headers
            g.RotateTransform(-90);
            float y2 = summaryWidth * 4/3;
            foreach (LinearMoveData move in moves)
            {
                valueText = move.Name;
                // Each pass that finds the rotated name taller than its column deepens the header
                // band by 10 and measures again with the wider limit; the loop stops once the name
                // fits or the header band reaches two thirds of the page height.
                do
                {
                    valueSize = this.MeasureString(valueText, tableTop - PrintConstants.Padding * 2, PrintConstants.TextFont, g);
                    if (valueSize.Height - PrintConstants.Padding * 2 > moveColumnWidth)
                    {
                        tableTop += 10;
                    }
                } while (valueSize.Height - PrintConstants.Padding * 2 > moveColumnWidth && tableTop < y * 2 / 3);
                // Names drawn before the band grew stay where they were placed, and only the names
                // after them use the deeper band.
                this.DrawString(valueText, -tableTop + PrintConstants.Padding, y2 + PrintConstants.Padding, valueSize, PrintConstants.TextFont, PrintConstants.TextBrush, g);
                y2 += moveColumnWidth;
            }
            // The rotation must be undone before the lists and grid, which use plain page
            // coordinates.
            g.RotateTransform(90);

            List<KeyValuePair<string, string>> sequenceProperties = new List<KeyValuePair<string, string>>();
            sequenceProperties.Add(new KeyValuePair<string, string>("Motor", this.sequenceData.MotorData.MotorName));
            sequenceProperties.Add(new KeyValuePair<string, string>("Stage", this.sequenceData.MotorData.StageName));
            sequenceProperties.Add(new KeyValuePair<string, string>("Max. Static Friction", this.sequenceData.MaximumStaticFrictionForce.ToString(numberFormat)));
            sequenceProperties.Add(new KeyValuePair<string, string>("Dynamic Friction", this.sequenceData.DynamicFrictionCoefficient.ToString(numberFormat)));
            sequenceProperties.Add(new KeyValuePair<string, string>("Ambient Temp.", this.sequenceData.AmbientTemperature.ToString(numberFormat)));
            sequenceProperties.Add(new KeyValuePair<string, string>("Mech. Efficiency", this.sequenceData.MechanicalEfficiency.ToString(numberFormat)));
            sequenceProperties.Add(new KeyValuePair<string, string>("Cooling", Utilities.CoolingString(this.sequenceData.Cooling)));
            // The stacked rows are printed only when an axis has been chosen.
            if (sequenceData.StackedAxis != null)
            {
                sequenceProperties.Add(new KeyValuePair<string, string>("Stacked Axis", sequenceData.StackedAxis.Name));
                sequenceProperties.Add(new KeyValuePair<string, string>("Stacked Mass", sequenceData.StackedAxisMass.ToString(numberFormat)));
            }
            y2 = this.DrawStringList(sequenceProperties, 0, tableTop, summaryWidth / 4, summaryWidth / 2, y - rowHeight, false, PrintConstants.TextFont, PrintConstants.TextBrush, g);
            // summaryHeight starts at a third of the printable height and is only ever raised to
            // fit the tallest section.
            summaryHeight = Math.Max(summaryHeight, y2);

            List<KeyValuePair<string, string>> calculatedProperties = new List<KeyValuePair<string, string>>();
            calculatedProperties.Add(new KeyValuePair<string, string>("Total Seq. Time", this.sequenceData.TotalSequenceTime.ToString(numberFormat)));
            calculatedProperties.Add(new KeyValuePair<string, string>("Max Linear Speed", this.sequenceData.MaximumLinearSpeed.ToString(numberFormat)));
            calculatedProperties.Add(new KeyValuePair<string, string>("Peak Acceleration", this.sequenceData.PeakAcceleration.ToString(numberFormat)));
            calculatedProperties.Add(new KeyValuePair<string, string>("Total RMS Force", this.sequenceData.TotalRmsForce.ToString(numberFormat)));
            calculatedProperties.Add(new KeyValuePair<string, string>("Peak Current", this.sequenceData.PeakCurrent.ToString(numberFormat)));
            calculatedProperties.Add(new KeyValuePair<string, string>("Cont. Current", this.sequenceData.RmsCurrent.ToString(numberFormat)));
            calculatedProperties.Add(new KeyValuePair<string, string>("Min Bus Voltage", this.sequenceData.MinimumBusVoltage.ToString(numberFormat)));
            calculatedProperties.Add(new KeyValuePair<string, string>("Final Coil Temp.", this.sequenceData.FinalCoilTemperature.ToString(numberFormat)));
            // The outputs start at the middle of the summary half, to the right of the inputs.
            y2 = this.DrawStringList(calculatedProperties, summaryWidth / 2 + PrintConstants.Padding, tableTop, summaryWidth * 3 / 4, summaryWidth / 2, y - rowHeight, false, PrintConstants.TextFont, PrintConstants.TextBrush, g);
            summaryHeight = Math.Max(summaryHeight, y2);

            //// Per-Move Properties
            if (moves.Count > 0)
            {
                y2 = tableTop + PrintConstants.Padding;
                Type moveType = typeof(LinearMoveData);
                // The keys are looked up by name on LinearMoveData, so each one must match a
                // public property whose value implements IUnitableEmptiableWithEvents.
                KeyValuePair<string, string>[] propertyNames = new KeyValuePair<string, string>[] { 
                            new KeyValuePair<string, string>("MaximumLinearSpeed", "Max Linear Speed :"),
                            new KeyValuePair<string, string>("PeakOverallAcceleration", "Peak Acceleration :"),
                            new KeyValuePair<string, string>("TotalRmsForce", "Total RMS Force :"),
                            };
                foreach (KeyValuePair<string, string> prop in propertyNames)
                {
                    valueSize = MeasureString(prop.Value, sequenceColumnWidth - PrintConstants.Padding * 2, PrintConstants.TextFont, g);
                    DrawString(prop.Value, summaryWidth + PrintConstants.Padding, y2, valueSize, PrintConstants.TextFont, PrintConstants.TextBrush, g);
                    float maxRowHeight = valueSize.Height;

                    PropertyInfo propInfo = moveType.GetProperty(prop.Key);

                    float x2 = summaryWidth * 4/3;
                    foreach (LinearMoveData lm in moves)
                    {
                        valueText = ((IUnitableEmptiableWithEvents)propInfo.GetValue(lm, null)).ToString(numberFormat);
                        valueSize = MeasureString(valueText, moveColumnWidth - PrintConstants.Padding * 2, PrintConstants.TextFont, g);
                        DrawString(valueText, x2 + PrintConstants.Padding, y2, valueSize, PrintConstants.TextFont, PrintConstants.TextBrush, g);
                        // Each row is as tall as its tallest cell, whether that is the label or
                        // one of the move values.
                        maxRowHeight = Math.Max(maxRowHeight, valueSize.Height);
                        x2 += moveColumnWidth;
                    }

                    y2 += maxRowHeight + PrintConstants.Padding;
                }
                summaryHeight = Math.Max(summaryHeight, y2);
            }

            ////Lines
            g.DrawLine(PrintConstants.TableOutsidePen, 0, summaryHeight, x, summaryHeight);
            g.DrawLine(PrintConstants.TableOutsidePen, summaryWidth, 0, summaryWidth, summaryHeight);
            g.DrawLine(PrintConstants.TablePen, 0, tableTop, x, tableTop);
            g.DrawLine(PrintConstants.TablePen, summaryWidth / 2, tableTop, summaryWidth / 2, summaryHeight);
            float x3 = summaryWidth * 4 / 3;
            foreach (MoveData move in moves)
            {
                // The first line, at 4/3 of the summary width, separates the label column from the
                // moves, and each later line separates adjacent moves.
                g.DrawLine(PrintConstants.TablePen, x3, 0, x3, summaryHeight);
                x3 += moveColumnWidth;
            }

            // Graph
            PlotForm linearPlot = new PlotForm(this.sequenceData, true);
            // The plot fills the space between the table and the footer, inset by padding on the
            // left and right. The form is created only to draw this plot and is disposed right
            // after.
            linearPlot.PlotArea.Draw(g, Rectangle.Round(new RectangleF(PrintConstants.Padding, summaryHeight, x - PrintConstants.Padding*2, y - summaryHeight)));
            linearPlot.Dispose();
        }
    }
}
