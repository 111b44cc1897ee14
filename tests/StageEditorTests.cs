using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garvaren.MotorSizer;
using Xunit;
using Settings = Garvaren.MotorSizer.Properties.Settings;

namespace Garvaren.Tests
{
	/// <summary>
	/// Tests of the stage editor's job through the main window's Tools > Edit Stages command, over
	/// the shared Motors data set read from a copy of the shipped data file: a rotary stage's mass
	/// edited in the dialog is kept on OK (stamped, written to the file and taken up by the sequence
	/// that uses the stage) and left as it was on Cancel.
	/// </summary>
	public class StageEditorTests : IDisposable
	{
		private readonly string directory = Path.Combine(Path.GetTempPath(), "Garvaren.Tests." + Guid.NewGuid().ToString("N"));
		private readonly OnStartupLoad startupLoad = Settings.Default.OnStartupLoad;
		private readonly MainForm mainForm;
		private readonly Motors.RotaryStageRow stage;
		private readonly RotarySequenceData sequence;

		/// <summary>
		/// A main window over the data file copy, whose project holds one rotary sequence on stage
		/// GRS-150 with a motor other than the stage's default.
		/// </summary>
		public StageEditorTests()
		{
			Directory.CreateDirectory(this.directory);
			File.Copy(Path.Combine(MotorDatabaseTests.ShippedDirectory, Motors.DataFileName), this.DataFile);
			AppDomain.CurrentDomain.SetData("DataDirectory", this.directory);
			// Blank: the window opens without asking for a first sequence.
			Settings.Default.OnStartupLoad = OnStartupLoad.Blank;
			this.mainForm = new MainForm(new string[0]);
			this.mainForm.Show();
			Application.DoEvents();
			Motors motors = this.mainForm.motorsDataSet;
			this.stage = motors.RotaryStage.FindByName("GRS-150");
			this.sequence = (RotarySequenceData)this.mainForm.sequenceExplorer.AddSequence(MovementType.Rotary);
			this.sequence.Motor.Stage = this.stage;
			this.sequence.Motor.Motor = motors.Rotary.FindByName("BM75");
			Assert.Equal(7.5, this.sequence.Motor.StageMass.BaseValue);
		}

		public void Dispose()
		{
			this.mainForm.Dispose();
			Settings.Default.OnStartupLoad = this.startupLoad;
			Directory.Delete(this.directory, true);
		}

		private string DataFile
		{
			get { return Path.Combine(this.directory, Motors.DataFileName); }
		}

		/// <summary>
		/// Runs Tools > Edit Stages and, once the dialog is up, picks GRS-150, presses Edit, types a
		/// mass of 12.5 kg if asked to, and presses the button named.
		/// </summary>
		private void EditGrs150(bool typeMass, string button)
		{
			Exception failure = null;
			using (Timer timer = new Timer())
			{
				timer.Interval = 50;
				timer.Tick += delegate
				{
					Form form = Application.OpenForms.OfType<EditStagesForm>().FirstOrDefault();
					if (form == null)
					{
						return;
					}
					timer.Stop();
					try
					{
						((ComboBox)form.Controls["stageComboBox"]).SelectedItem = this.stage;
						((Button)form.Controls["editButton"]).PerformClick();
						Control edit = form.Controls["editControlRotaryStage"];
						Assert.True(edit.Visible);
						if (typeMass)
						{
							((TypedEntryControl)edit.Controls["massEntry"]).Value.UserBaseValue = 12.5;
						}
						((Button)form.Controls[button]).PerformClick();
					}
					catch (Exception e)
					{
						failure = e;
					}
					if (form.Visible && form.DialogResult == DialogResult.None)
					{
						form.DialogResult = DialogResult.Abort;
					}
				};
				timer.Start();
				ToolStripMenuItem command = (ToolStripMenuItem)typeof(MainForm)
					.GetField("editStagesToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.mainForm);
				command.PerformClick();
			}
			if (failure != null)
			{
				throw new Exception("The Edit Stages dialog failed", failure);
			}
		}

		[Fact]
		public void EditedStageMassIsKeptStampedSavedAndUsedOnOk()
		{
			DateTime before = DateTime.Now;

			this.EditGrs150(true, "okButton");

			Assert.Equal(12.5, this.stage.Mass);
			Assert.Equal(DataRowState.Unchanged, this.stage.RowState);
			Assert.InRange(this.stage.LastModified, before.AddSeconds(-1), DateTime.Now.AddSeconds(1));
			// The sequence on that stage takes the new mass and keeps the motor it had.
			Assert.Equal(12.5, this.sequence.Motor.StageMass.BaseValue);
			Assert.Equal("BM75", this.sequence.Motor.MotorName);
			// A restart reads the edit back from the file, with the row's other values as they were.
			Motors reloaded = Motors.Load();
			Motors.RotaryStageRow saved = reloaded.RotaryStage.FindByName("GRS-150");
			Assert.Equal(12.5, saved.Mass);
			Assert.Equal(0.004, saved.CarriageInertia);
			Assert.Equal("GRM-100", saved.Motor);
			Assert.Equal(this.stage.LastModified.Date, Utilities.DataVersion.Date);
		}

		/// <summary>
		/// Cancel after an edit, and OK after none, leave the row, the file and the sequence as they
		/// were.
		/// </summary>
		[Theory]
		[InlineData(true, "cancelButton")]
		[InlineData(false, "okButton")]
		public void StageIsLeftAsItWasOnCancelOrWithoutAnEdit(bool typeMass, string button)
		{
			DateTime stamp = this.stage.LastModified;
			string file = File.ReadAllText(this.DataFile);

			this.EditGrs150(typeMass, button);

			Assert.Equal(7.5, this.stage.Mass);
			Assert.Equal(stamp, this.stage.LastModified);
			Assert.Equal(DataRowState.Unchanged, this.stage.RowState);
			Assert.Equal(file, File.ReadAllText(this.DataFile));
			Assert.Equal(7.5, this.sequence.Motor.StageMass.BaseValue);
		}
	}
}
