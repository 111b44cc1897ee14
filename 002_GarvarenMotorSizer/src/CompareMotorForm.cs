/*
 * Shows a dialog that asks the user how to settle a clash between a row read from a sizer file and
 * the matching row already in the application. The three choices are to keep the current row, take
 * the file's row, or rename the file's row. The constructor builds a display name from the new
 * row's runtime type and fills the placeholders in the designer texts, and Load preselects the
 * newer row by LastModified. The OK click handler stops the dialog from closing when a rename is
 * empty or duplicates a name. The caller reads Outcome and NewName once the dialog has closed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Garvaren.MotorSizer
{
	public class CompareMotorForm : Form
	{
		#region Fields

		//The actual fields that are populated
		//that they correspond to are the ones that
		//are in the same row as them
		private DataRow newRow;
		private DataRow currentRow;

		//Used to check for naming conflicts
		private DataTable currentTable;

		private IContainer components;
		private Label textLabel;
		private ButtonWithCancelableClick okButton;
		private Button cancelButton;
		private RadioButton useCurrentRadioButton;
		private RadioButton useNewRadioButton;
		private RadioButton renameRadioButton;
		private Label label1;
		private Label label2;
		private Label currentVersionLabel;
		private Label fileVersionLabel;
		private TextBox renameTextBox;
		private ErrorProvider errorProvider;

		//Lets the end user know what kind of motor
		//they are replacing or renaming!
		private string type = "thing";

		#endregion

		#region Constructors

		public CompareMotorForm(DataRow newRow, DataRow currentRow, DataTable
			currentTable)
		{
			// This must run first, because the lines below format the designer texts, which still
			// hold {0} and {1} placeholders.
			InitializeComponent();

			//Populate the fields!
			this.newRow = newRow;
			this.currentRow = currentRow;
			this.currentTable = currentTable;

			//Determine the type of motor we are dealing with.
			this.type = newRow.GetType().ToString();
			// Drops the first 27 and last 3 characters of the type name, so a 40-character name
			// leaves the 10 characters starting at index 27. A name shorter than 30 characters
			// throws ArgumentOutOfRangeException.
			this.type = this.type.Substring(27, this.type.Length - 27 - 3);

			if (this.type.EndsWith("Stage"))
			{
				// Replace hits every occurrence, so "XStage" becomes "X Stage".
				this.type = this.type.Replace("Stage", " Stage");
			}
			else
			{
				this.type += " Motor";
			}

			//Customize the User Interface to be specific to the type
			//of motor/stage that they are working with
			this.textLabel.Text = String.Format(this.textLabel.Text,
				this.type, newRow["Name"]);
			this.useCurrentRadioButton.Text = String.Format(
				this.useCurrentRadioButton.Text, this.type);
			this.useNewRadioButton.Text = String.Format(
				this.useNewRadioButton.Text, this.type);
			this.renameRadioButton.Text = String.Format(
				this.renameRadioButton.Text, this.type);

			//These are very simple label values
			this.currentVersionLabel.Text = ((DateTime)currentRow["LastModified"])
				.ToString("g");
			// The "g" format is the culture's short date with short time.
			this.fileVersionLabel.Text = ((DateTime)newRow["LastModified"])
				.ToString("g");
		}

		#endregion

		public enum Outcomes { Cancel, UseCurrent, UseNew, Rename }

		#region Implementation

		/// <summary>
		/// Only a strictly older new row selects the current one, so equal timestamps pick the
		/// file's row.
		/// </summary>
		private void CompareMotorForm_Load(object sender, EventArgs e)
		{
			//Choose the most up to date motor
			//by default
			if ((DateTime)this.newRow["LastModified"] < (DateTime)this.currentRow["LastModified"])
			{
				this.useCurrentRadioButton.Checked = true;
			}
			else
			{
				this.useNewRadioButton.Checked = true;
			}
		}

		private void okButton_Click(object sender, CancelEventArgs e)
		{
			// This block of code checks if the Rename radio
			// button is checked.
			if (this.renameRadioButton.Checked)
			{
				// Only an exact empty string is rejected, so a name made only of spaces passes
				// this check.
				if (this.renameTextBox.Text == "")
				{
					// Set an error to prohibit the user from
					// closing the form if there is no name
					// entered.
					this.errorProvider.SetError(
						this.renameTextBox,
						"You must provide a new name.");

					e.Cancel = true;
				}

				else
				{
					/*Select any rows that have the same name as
					 * the string the user typed in*/
					DataRow[] rows = this.currentTable.Select("Name='" +
						this.renameTextBox.Text.Replace("'", "''") + "'");

					// Doubling single quotes keeps the filter valid: O'Brien becomes
					// Name='O''Brien'. Any match anywhere in currentTable blocks the rename.
					if (rows.GetLength(0) > 0)
					{
						// Set an error to prohibit the user from
						// closing the form if the rename field has
						// been filled, but a duplicate type exists.
						this.errorProvider.SetError(
							this.renameTextBox,
							"A " + this.type + " with that name already " +
							"exists in the application.");

						e.Cancel = true;
					}
					else
					{
						// Do not display an error message if the
						// user enters a unique name.
						this.errorProvider.SetError(
							this.renameTextBox,
							"");
					}
				}
			}
		}

		/// <summary>
		/// Leaving rename clears any stale error but keeps the typed text, which NewName then
		/// ignores.
		/// </summary>
		private void renameRadioButton_CheckedChanged(object sender,
			EventArgs e)
		{
			//Enable the text box if needed
			this.renameTextBox.Enabled = this.renameRadioButton.Checked;

			//Clear the error message if need be
			if (!(this.renameRadioButton.Checked))
			{
				this.errorProvider.SetError(this.renameTextBox, "");
			}
		}

		/// <summary>
		/// components owns the ErrorProvider, so disposing it also releases that provider.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.textLabel = new Label();
			this.okButton = new ButtonWithCancelableClick();
			this.cancelButton = new Button();
			this.useCurrentRadioButton = new RadioButton();
			this.useNewRadioButton = new RadioButton();
			this.renameRadioButton = new RadioButton();
			this.label1 = new Label();
			this.label2 = new Label();
			this.currentVersionLabel = new Label();
			this.fileVersionLabel = new Label();
			this.renameTextBox = new TextBox();
			this.errorProvider = new ErrorProvider(this.components);
			((ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			//
			// textLabel
			//
			this.textLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textLabel.Location = new Point(8, 16);
			this.textLabel.Name = "textLabel";
			this.textLabel.Size = new Size(520, 32);
			this.textLabel.TabIndex = 0;
			this.textLabel.Text = "The sizer file contains a different version of the {0} '{1}' than is currently in your application.";
			//
			// okButton
			//
			this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(368, 176);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(75, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new CancelEventHandler(this.okButton_Click);
			//
			// cancelButton
			//
			this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(448, 176);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			//
			// useCurrentRadioButton
			//
			this.useCurrentRadioButton.AutoSize = true;
			this.useCurrentRadioButton.Location = new Point(16, 80);
			this.useCurrentRadioButton.Name = "useCurrentRadioButton";
			this.useCurrentRadioButton.Size = new Size(140, 17);
			this.useCurrentRadioButton.TabIndex = 3;
			this.useCurrentRadioButton.TabStop = true;
			this.useCurrentRadioButton.Text = "Use my current {0} as-is.";
			this.useCurrentRadioButton.UseVisualStyleBackColor = true;
			//
			// useNewRadioButton
			//
			this.useNewRadioButton.AutoSize = true;
			this.useNewRadioButton.Location = new Point(16, 104);
			this.useNewRadioButton.Name = "useNewRadioButton";
			this.useNewRadioButton.Size = new Size(240, 17);
			this.useNewRadioButton.TabIndex = 4;
			this.useNewRadioButton.TabStop = true;
			this.useNewRadioButton.Text = "Update my {0} with the new data from the file.";
			this.useNewRadioButton.UseVisualStyleBackColor = true;
			//
			// renameRadioButton
			//
			this.renameRadioButton.AutoSize = true;
			this.renameRadioButton.Location = new Point(16, 128);
			this.renameRadioButton.Name = "renameRadioButton";
			this.renameRadioButton.Size = new Size(191, 17);
			this.renameRadioButton.TabIndex = 5;
			this.renameRadioButton.TabStop = true;
			this.renameRadioButton.Text = "Give the {0} in the file a new name:";
			this.renameRadioButton.UseVisualStyleBackColor = true;
			this.renameRadioButton.CheckedChanged += new EventHandler(this.renameRadioButton_CheckedChanged);
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new Point(16, 48);
			this.label1.Name = "label1";
			this.label1.Size = new Size(82, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "Current Version:";
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new Point(264, 48);
			this.label2.Name = "label2";
			this.label2.Size = new Size(64, 13);
			this.label2.TabIndex = 7;
			this.label2.Text = "File Version:";
			//
			// currentVersionLabel
			//
			this.currentVersionLabel.AutoSize = true;
			this.currentVersionLabel.Location = new Point(104, 48);
			this.currentVersionLabel.Name = "currentVersionLabel";
			this.currentVersionLabel.Size = new Size(55, 13);
			this.currentVersionLabel.TabIndex = 8;
			this.currentVersionLabel.Text = "something";
			//
			// fileVersionLabel
			//
			this.fileVersionLabel.AutoSize = true;
			this.fileVersionLabel.Location = new Point(352, 48);
			this.fileVersionLabel.Name = "fileVersionLabel";
			this.fileVersionLabel.Size = new Size(55, 13);
			this.fileVersionLabel.TabIndex = 9;
			this.fileVersionLabel.Text = "something";
			//
			// renameTextBox
			//
			this.renameTextBox.Enabled = false;
			this.renameTextBox.Location = new Point(56, 144);
			this.renameTextBox.Name = "renameTextBox";
			this.renameTextBox.Size = new Size(232, 20);
			this.renameTextBox.TabIndex = 10;
			//
			// errorProvider
			//
			this.errorProvider.ContainerControl = this;
			//
			// CompareMotorForm
			//
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(534, 208);
			this.Controls.Add(this.renameTextBox);
			this.Controls.Add(this.fileVersionLabel);
			this.Controls.Add(this.currentVersionLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.renameRadioButton);
			this.Controls.Add(this.useNewRadioButton);
			this.Controls.Add(this.useCurrentRadioButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.textLabel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "CompareMotorForm";
			this.Text = "Version Mismatch";
			this.Load += new EventHandler(this.CompareMotorForm_Load);
			((ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Cancel comes back only when no radio button is checked. Pressing the Cancel button is
		/// not reflected here, so callers need DialogResult for that.
		/// </summary>
		public Outcomes Outcome
		{
			get
			{
				if (this.useCurrentRadioButton.Checked)
				{
					return Outcomes.UseCurrent;
				}
				else if (this.useNewRadioButton.Checked)
				{
					return Outcomes.UseNew;
				}
				else if (this.renameRadioButton.Checked)
				{
					return Outcomes.Rename;
				}
				else
				{
					return Outcomes.Cancel;
				}
			}
		}

		/// <summary>
		/// Returns the empty string unless rename is selected.
		/// </summary>
		public string NewName
		{
			get
			{
				if (this.renameRadioButton.Checked)
				{
					return this.renameTextBox.Text;
				}
				else
				{
					return "";
				}
			}
		}

		#endregion
	}
}
