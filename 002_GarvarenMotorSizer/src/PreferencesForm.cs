/*
 * A modal dialog that copies three user settings into its controls when built and writes them back
 * only when OK is clicked; Cancel closes it without touching the settings.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Garvaren.MotorSizer
{
	/// <summary>
	/// Edits the user settings Precision, UseWhichUnitForPlots and OnStartupLoad, and saves them
	/// on OK. Shown fields follow a new precision at once through Settings.PropertyChanged.
	/// </summary>
	public class PreferencesForm : Form
	{
		#region Fields

		private Label precisionLabel;
		private NumericUpDown precisionNumericUpDown;
		private Label plotUnitLabel;
		private ComboBox plotUnitComboBox;
		private Label startupLabel;
		private ComboBox startupComboBox;
		private Button okButton;
		private Button cancelButton;

		#endregion

		#region Constructors

		public PreferencesForm()
		{
			InitializeComponent();

			// The lists hold the enum values themselves, so the selected item is the setting.
			Properties.Settings settings = Properties.Settings.Default;
			// The box allows 0 to 15, so a saved precision outside that range throws here.
			this.precisionNumericUpDown.Value = settings.Precision;
			this.plotUnitComboBox.SelectedItem = settings.UseWhichUnitForPlots;
			this.startupComboBox.SelectedItem = settings.OnStartupLoad;
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// The button's DialogResult closes the dialog after this runs.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			Properties.Settings settings = Properties.Settings.Default;
			settings.Precision = (int)this.precisionNumericUpDown.Value;
			settings.UseWhichUnitForPlots = (PlotWhichUnit)this.plotUnitComboBox.SelectedItem;
			settings.OnStartupLoad = (OnStartupLoad)this.startupComboBox.SelectedItem;
			// The main window reads OnStartupLoad from these settings at the next start.
			settings.Save();
		}

		#endregion

		/// <summary>
		/// The combo boxes are drop-down lists, so only the listed enum values can be picked.
		/// </summary>
		private void InitializeComponent()
		{
			this.precisionLabel = new Label();
			this.precisionNumericUpDown = new NumericUpDown();
			this.plotUnitLabel = new Label();
			this.plotUnitComboBox = new ComboBox();
			this.startupLabel = new Label();
			this.startupComboBox = new ComboBox();
			this.okButton = new Button();
			this.cancelButton = new Button();
			((ISupportInitialize)(this.precisionNumericUpDown)).BeginInit();
			this.SuspendLayout();
			//
			// precisionLabel
			//
			this.precisionLabel.AutoSize = true;
			this.precisionLabel.Location = new Point(8, 12);
			this.precisionLabel.Name = "precisionLabel";
			this.precisionLabel.Size = new Size(87, 13);
			this.precisionLabel.TabIndex = 0;
			this.precisionLabel.Text = "Significant digits";
			//
			// precisionNumericUpDown
			//
			this.precisionNumericUpDown.Location = new Point(136, 8);
			this.precisionNumericUpDown.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
			this.precisionNumericUpDown.Name = "precisionNumericUpDown";
			this.precisionNumericUpDown.Size = new Size(56, 20);
			this.precisionNumericUpDown.TabIndex = 1;
			//
			// plotUnitLabel
			//
			this.plotUnitLabel.AutoSize = true;
			this.plotUnitLabel.Location = new Point(8, 44);
			this.plotUnitLabel.Name = "plotUnitLabel";
			this.plotUnitLabel.Size = new Size(97, 13);
			this.plotUnitLabel.TabIndex = 2;
			this.plotUnitLabel.Text = "Unit for plot axes";
			//
			// plotUnitComboBox
			//
			this.plotUnitComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.plotUnitComboBox.Items.AddRange(new object[] {
				PlotWhichUnit.MaximumSelectedUnit,
				PlotWhichUnit.MinimumSelectedUnit});
			this.plotUnitComboBox.Location = new Point(136, 40);
			this.plotUnitComboBox.Name = "plotUnitComboBox";
			this.plotUnitComboBox.Size = new Size(160, 21);
			this.plotUnitComboBox.TabIndex = 3;
			//
			// startupLabel
			//
			this.startupLabel.AutoSize = true;
			this.startupLabel.Location = new Point(8, 76);
			this.startupLabel.Name = "startupLabel";
			this.startupLabel.Size = new Size(74, 13);
			this.startupLabel.TabIndex = 4;
			this.startupLabel.Text = "On startup load";
			//
			// startupComboBox
			//
			this.startupComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.startupComboBox.Items.AddRange(new object[] {
				OnStartupLoad.New,
				OnStartupLoad.Previous,
				OnStartupLoad.Blank});
			this.startupComboBox.Location = new Point(136, 72);
			this.startupComboBox.Name = "startupComboBox";
			this.startupComboBox.Size = new Size(160, 21);
			this.startupComboBox.TabIndex = 5;
			//
			// okButton
			//
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(140, 108);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(75, 23);
			this.okButton.TabIndex = 6;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new EventHandler(this.okButton_Click);
			//
			// cancelButton
			//
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(221, 108);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.TabIndex = 7;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			//
			// PreferencesForm
			//
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(304, 140);
			this.Controls.Add(this.precisionLabel);
			this.Controls.Add(this.precisionNumericUpDown);
			this.Controls.Add(this.plotUnitLabel);
			this.Controls.Add(this.plotUnitComboBox);
			this.Controls.Add(this.startupLabel);
			this.Controls.Add(this.startupComboBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PreferencesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Preferences";
			((ISupportInitialize)(this.precisionNumericUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
