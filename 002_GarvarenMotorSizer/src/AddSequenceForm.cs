/*
 * Modal picker for the kind of sequence to add: a caller shows it and, on OK, reads MovementType,
 * which maps the checked radio button to a value.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Garvaren.MotorSizer
{
	/// <summary>
	/// Asks which kind of sequence to add. The caller names the sequence.
	/// </summary>
	public class AddSequenceForm : Form
	{
		#region Fields

		private Label textLabel;
		private RadioButton linearRadioButton;
		private RadioButton rotaryRadioButton;
		private RadioButton ballScrewRadioButton;
		private Button okButton;
		private Button cancelButton;

		#endregion

		#region Constructors

		public AddSequenceForm()
		{
			InitializeComponent();
		}

		#endregion

		#region Properties

		/// <summary>
		/// The kind of the checked button; Linear is checked when the form opens.
		/// </summary>
		public MovementType MovementType
		{
			get
			{
				if (this.rotaryRadioButton.Checked)
				{
					return MovementType.Rotary;
				}
				else if (this.ballScrewRadioButton.Checked)
				{
					return MovementType.BallScrew;
				}
				// Reached when neither other button is checked, so Linear is the fallback.
				return MovementType.Linear;
			}
		}

		#endregion

		#region Implementation

		/// <summary>
		/// OK and Cancel carry DialogResult values and serve as AcceptButton and CancelButton, so
		/// Enter and Escape close the dialog without handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.textLabel = new Label();
			this.linearRadioButton = new RadioButton();
			this.rotaryRadioButton = new RadioButton();
			this.ballScrewRadioButton = new RadioButton();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.SuspendLayout();
			//
			// textLabel
			//
			this.textLabel.AutoSize = true;
			this.textLabel.Location = new Point(12, 12);
			this.textLabel.Name = "textLabel";
			this.textLabel.Text = "Select the type of sequence to add:";
			//
			// linearRadioButton
			//
			this.linearRadioButton.AutoSize = true;
			this.linearRadioButton.Checked = true;
			this.linearRadioButton.Location = new Point(24, 36);
			this.linearRadioButton.Name = "linearRadioButton";
			this.linearRadioButton.TabIndex = 0;
			this.linearRadioButton.TabStop = true;
			this.linearRadioButton.Text = "Linear";
			//
			// rotaryRadioButton
			//
			this.rotaryRadioButton.AutoSize = true;
			this.rotaryRadioButton.Location = new Point(24, 60);
			this.rotaryRadioButton.Name = "rotaryRadioButton";
			this.rotaryRadioButton.TabIndex = 1;
			this.rotaryRadioButton.Text = "Rotary";
			//
			// ballScrewRadioButton
			//
			this.ballScrewRadioButton.AutoSize = true;
			this.ballScrewRadioButton.Location = new Point(24, 84);
			this.ballScrewRadioButton.Name = "ballScrewRadioButton";
			this.ballScrewRadioButton.TabIndex = 2;
			this.ballScrewRadioButton.Text = "Ball Screw";
			//
			// okButton
			//
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(64, 116);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(75, 23);
			this.okButton.TabIndex = 3;
			this.okButton.Text = "OK";
			//
			// cancelButton
			//
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(144, 116);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "Cancel";
			//
			// AddSequenceForm
			//
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(232, 150);
			this.Controls.Add(this.textLabel);
			this.Controls.Add(this.linearRadioButton);
			this.Controls.Add(this.rotaryRadioButton);
			this.Controls.Add(this.ballScrewRadioButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddSequenceForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Add Sequence";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
