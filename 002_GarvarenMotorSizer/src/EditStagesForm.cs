using System;
using System.Data;
using System.Windows.Forms;
using Garvaren.MotorSizer.Sequences_BallScrew;

namespace Garvaren.MotorSizer
{
	/// <summary>
	/// Edits the rotary and ball-screw stages of the shared motor database. The chosen stage is
	/// shown read-only until Edit; OK keeps the edit, stamps the row's LastModified and saves the
	/// database to its file, and Cancel or closing the window restores the row. ShowDialog returns
	/// OK only when an edit was kept.
	/// </summary>
	public class EditStagesForm : Form
	{
		#region Fields

		private Motors motorsDataSet;

		/// <summary>
		/// The control showing the chosen stage, or null before one is chosen.
		/// </summary>
		private EditControlBase editControl;

		private Label stageLabel;
		private ComboBox stageComboBox;
		private EditControlRotaryStage editControlRotaryStage;
		private EditControlBallScrewStage editControlBallScrewStage;
		private Button editButton;
		private Button okButton;
		private Button cancelButton;

		#endregion

		#region Constructors

		public EditStagesForm(Motors motorsDataSet)
		{
			InitializeComponent();

			this.motorsDataSet = motorsDataSet;
			this.editControlRotaryStage.MotorsDataSet = motorsDataSet;
			this.editControlBallScrewStage.MotorsDataSet = motorsDataSet;
			// Rotary stages first, then ball-screw stages, each in the order of its table.
			foreach (DataRow row in motorsDataSet.RotaryStage.Rows)
			{
				this.stageComboBox.Items.Add(row);
			}
			foreach (DataRow row in motorsDataSet.BallScrewStage.Rows)
			{
				this.stageComboBox.Items.Add(row);
			}
		}

		#endregion

		#region Event Handlers

		private void stageComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			DataRow row = (DataRow)this.stageComboBox.SelectedItem;
			this.editControl = row is Motors.RotaryStageRow ? (EditControlBase)this.editControlRotaryStage : this.editControlBallScrewStage;
			this.editControlRotaryStage.Visible = this.editControl == this.editControlRotaryStage;
			this.editControlBallScrewStage.Visible = this.editControl == this.editControlBallScrewStage;
			this.editControl.ShowRow(row);
			this.editButton.Enabled = true;
		}

		private void editButton_Click(object sender, EventArgs e)
		{
			// Another stage may not be chosen while this one is edited.
			this.stageComboBox.Enabled = false;
			this.editButton.Enabled = false;
			this.editControl.BeginEdit();
		}

		/// <summary>
		/// Keeps an edit that changed the stage. Without one, the dialog closes as if cancelled, so
		/// the caller need not recompute anything.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			if (this.editControl != null && !this.editControl.ReadOnly)
			{
				this.editControl.EndEdit();
			}
			if (this.editControl == null || !this.editControl.Changed)
			{
				this.DialogResult = DialogResult.Cancel;
				return;
			}
			Motors.NamedRow row = (Motors.NamedRow)this.stageComboBox.SelectedItem;
			row.LastModified = DateTime.Now;
			row.AcceptChanges();
			this.motorsDataSet.Save();
			// Set only now: Mono closes a modal form as soon as its DialogResult is set, and the
			// closing would cancel the edit before it is kept.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Cancel, Escape and the window's close box all end here with the edit still open.
		/// </summary>
		private void EditStagesForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.editControl != null && !this.editControl.ReadOnly)
			{
				this.editControl.CancelEdit();
			}
		}

		#endregion

		#region Implementation

		private void InitializeComponent()
		{
			this.stageLabel = new System.Windows.Forms.Label();
			this.stageComboBox = new System.Windows.Forms.ComboBox();
			this.editControlRotaryStage = new Garvaren.MotorSizer.EditControlRotaryStage();
			this.editControlBallScrewStage = new Garvaren.MotorSizer.Sequences_BallScrew.EditControlBallScrewStage();
			this.editButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// stageLabel
			// 
			this.stageLabel.AutoSize = true;
			this.stageLabel.Location = new System.Drawing.Point(8, 12);
			this.stageLabel.Name = "stageLabel";
			this.stageLabel.Size = new System.Drawing.Size(35, 13);
			this.stageLabel.TabIndex = 0;
			this.stageLabel.Text = "Stage";
			// 
			// stageComboBox
			// 
			this.stageComboBox.DisplayMember = "Name";
			this.stageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.stageComboBox.Location = new System.Drawing.Point(56, 8);
			this.stageComboBox.Name = "stageComboBox";
			this.stageComboBox.Size = new System.Drawing.Size(264, 21);
			this.stageComboBox.TabIndex = 1;
			this.stageComboBox.SelectedIndexChanged += new System.EventHandler(this.stageComboBox_SelectedIndexChanged);
			// 
			// editControlRotaryStage
			// 
			this.editControlRotaryStage.Location = new System.Drawing.Point(0, 36);
			this.editControlRotaryStage.Name = "editControlRotaryStage";
			this.editControlRotaryStage.Size = new System.Drawing.Size(320, 248);
			this.editControlRotaryStage.TabIndex = 2;
			this.editControlRotaryStage.Visible = false;
			// 
			// editControlBallScrewStage
			// 
			this.editControlBallScrewStage.Location = new System.Drawing.Point(0, 36);
			this.editControlBallScrewStage.Name = "editControlBallScrewStage";
			this.editControlBallScrewStage.Size = new System.Drawing.Size(320, 248);
			this.editControlBallScrewStage.TabIndex = 3;
			this.editControlBallScrewStage.Visible = false;
			// 
			// editButton
			// 
			this.editButton.Enabled = false;
			this.editButton.Location = new System.Drawing.Point(8, 292);
			this.editButton.Name = "editButton";
			this.editButton.Size = new System.Drawing.Size(75, 23);
			this.editButton.TabIndex = 4;
			this.editButton.Text = "&Edit";
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(164, 292);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 5;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(245, 292);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 6;
			this.cancelButton.Text = "Cancel";
			// 
			// EditStagesForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(328, 323);
			this.Controls.Add(this.stageLabel);
			this.Controls.Add(this.stageComboBox);
			this.Controls.Add(this.editControlRotaryStage);
			this.Controls.Add(this.editControlBallScrewStage);
			this.Controls.Add(this.editButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditStagesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Stages";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditStagesForm_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
