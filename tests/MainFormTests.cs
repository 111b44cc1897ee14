using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garvaren.MotorSizer;
using Xunit;

namespace Garvaren.Tests
{
	/// <summary>
	/// Tests of the main window's jobs through MainForm with the shipped motor database: the start
	/// with a project file named on the command line, and the page, motor panel and status bar
	/// that follow the selection in the project tree.
	/// </summary>
	public class MainFormTests : IDisposable
	{
		private readonly string file = Path.Combine(Path.GetTempPath(), "Garvaren.Tests." + Guid.NewGuid().ToString("N") + ".sizer");
		private readonly MainForm form;

		/// <summary>
		/// Saves a project of a linear, a rotary and a ball-screw sequence, each with a profile,
		/// and starts the window with it as the command line names it.
		/// </summary>
		public MainFormTests()
		{
			Motors motors = ProjectFileTests.LoadMotors();
			ProjectData project = new ProjectData("Bench");
			LinearSequenceData linear = new LinearSequenceData("X axis");
			project.Nodes.Add(linear);
			linear.Motor.Stage = motors.LinearStage.FindByName("GLS-100");
			linear.Motor.Motor = motors.Linear.FindByName("GLM-80");
			linear.AddMove(new LinearMoveData("Move 1"));
			RotarySequenceData rotary = new RotarySequenceData("Spindle");
			project.Nodes.Add(rotary);
			rotary.Motor.Stage = motors.RotaryStage.FindByName("GRS-150");
			rotary.Motor.Motor = motors.Rotary.FindByName("GRM-100");
			rotary.AddMove(new RotaryMoveData("Turn 1"));
			BallScrewSequenceData screw = new BallScrewSequenceData("Z axis");
			project.Nodes.Add(screw);
			screw.Motor.Stage = motors.BallScrewStage.FindByName("GBS-200");
			screw.Motor.Motor = motors.Rotary.FindByName("GRM-50");
			screw.AddMove(new BallScrewMoveData("Lift 1"));
			project.Save(this.file);

			// The window is the only form that shows: a message about the file would block here.
			// The answering timer is due before the events are pumped, so it sees the shown window.
			this.form = new MainForm(new[] { this.file });
			List<string> shown = Dialogs.Answer(() => { this.form.Show(); System.Threading.Thread.Sleep(100); Application.DoEvents(); }, f => { if (f != this.form) f.Close(); });
			Assert.Equal(new[] { this.form.Text }, shown);
		}

		public void Dispose()
		{
			// Dispose rather than Close, which would save the user settings.
			this.form.Dispose();
			File.Delete(this.file);
		}

		private SelectMotorControl MotorPanel
		{
			get { return this.form.sequenceExplorer.SelectMotorControl; }
		}

		private string StatusText
		{
			get { return ((ToolStripStatusLabel)typeof(MainForm).GetField("motorErrorsStatusLabel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form)).Text; }
		}

		[Fact]
		public void StartOpensTheFileNamedOnTheCommandLineAtItsFirstSequence()
		{
			ProjectData project = this.form.sequenceExplorer.Project;
			Assert.Equal(this.file, project.FileInfo.FullName);
			Assert.Equal(new[] { "X axis", "Spindle", "Z axis" }, project.Sequences.Select(s => s.Name));
			Assert.Equal(new[] { "Move 1" }, project.Sequences[0].Moves.Select(m => m.Name));

			SequenceData first = project.Sequences[0];
			Assert.Same(first, this.form.sequenceExplorer.SelectedNode);
			Assert.IsType<EntryPageLinearSequence>(this.form.shownPage);
			Assert.True(this.form.shownPage.Visible);
			Assert.Contains(this.form.shownPage.Controls.OfType<TextBox>(), t => t.Text == "X axis");
			Assert.Same(first.MotorData, this.MotorPanel.MotorData);
			Assert.True(this.MotorPanel.Enabled);
		}

		[Fact]
		public void SelectionSwitchesThePageTheMotorPanelAndTheMotorErrors()
		{
			SequenceExplorerControl explorer = this.form.sequenceExplorer;
			LinearSequenceData linear = (LinearSequenceData)explorer.Project.Sequences[0];
			SequenceData rotary = explorer.Project.Sequences[1];
			SequenceData screw = explorer.Project.Sequences[2];
			EntryPageBase linearPage = this.form.shownPage;

			explorer.SelectedNode = rotary;
			Assert.IsType<EntryPageRotarySequence>(this.form.shownPage);
			Assert.True(this.form.shownPage.Visible);
			Assert.False(linearPage.Visible);
			Assert.Same(rotary.MotorData, this.MotorPanel.MotorData);
			Assert.Equal("", this.StatusText);

			// A profile is shown on the node page and sized with its sequence's motor.
			LinearMoveData move = (LinearMoveData)linear.Moves[0];
			explorer.SelectedNode = move;
			EntryPageBase nodePage = this.form.shownPage;
			Assert.IsType<EntryPageNode>(nodePage);
			Assert.True(nodePage.Visible);
			Assert.Contains(nodePage.Controls.OfType<TextBox>(), t => t.Text == "Move 1");
			Assert.Same(linear.MotorData, this.MotorPanel.MotorData);

			// The status bar follows the motor errors of the selection as its values change.
			Assert.Equal("", this.StatusText);
			move.LoadMass.UserValue = 500;
			Assert.False(move.MotorValid);
			Assert.NotEqual("", this.StatusText);
			Assert.Equal(move.MotorErrors.Trim().Replace(Environment.NewLine, "  "), this.StatusText);
			move.LoadMass.UserValue = 0.25;
			Assert.True(move.MotorValid);
			Assert.Equal("", this.StatusText);

			explorer.SelectedNode = screw;
			Assert.Same(nodePage, this.form.shownPage);
			Assert.Contains(nodePage.Controls.OfType<TextBox>(), t => t.Text == "Z axis");
			Assert.Same(screw.MotorData, this.MotorPanel.MotorData);

			// The project has no page and no motor.
			explorer.SelectedNode = explorer.Project;
			Assert.Null(this.form.shownPage);
			Assert.False(nodePage.Visible);
			Assert.False(this.MotorPanel.Enabled);
		}

		[Fact]
		public void UnitsSwitchConvertsTheShownFieldsAndKeepsTheValues()
		{
			LinearSequenceData linear = (LinearSequenceData)this.form.sequenceExplorer.Project.Sequences[0];
			TypedEntryControl ambient = (TypedEntryControl)typeof(EntryPageLinearSequence).GetField("ambientTemperatureEntry", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form.shownPage);
			try
			{
				this.ClickMenuItem("englishToolStripMenuItem");
				Assert.Equal(UnitSystem.English, UnitConverter.DefaultUnitSystem);
				// 20 °C is shown as 68 °F; the sizing keeps 20 °C.
				Assert.Equal(20, linear.AmbientTemperature.BaseValue, 9);
				Assert.Equal("68", ambient.Controls.OfType<TextBox>().First().Text);
			}
			finally
			{
				this.ClickMenuItem("metricToolStripMenuItem");
			}
			Assert.Equal(20, linear.AmbientTemperature.BaseValue, 9);
			Assert.Equal("20", ambient.Controls.OfType<TextBox>().First().Text);
		}

		[Fact]
		public void CancelledOpenAtStartStartsANewProject()
		{
			// The file holds a GLM-80 that differs from the database, so opening it asks; Cancel
			// stops the load.
			Motors theirs = ProjectFileTests.LoadMotors();
			theirs.Linear.FindByName("GLM-80")["PeakForce"] = 999.0;
			theirs.Linear.FindByName("GLM-80").LastModified = new DateTime(2025, 1, 2);
			ProjectData project = new ProjectData("Shared");
			LinearSequenceData sequence = new LinearSequenceData("X axis");
			project.Nodes.Add(sequence);
			sequence.Motor.Motor = theirs.Linear.FindByName("GLM-80");
			project.Save(this.file);

			using (MainForm form = new MainForm(new[] { this.file }))
			{
				Dialogs.Answer(() => { form.Show(); Application.DoEvents(); }, f =>
				{
					if (f is CompareMotorForm)
					{
						((Button)f.Controls.Find("cancelButton", true).Single()).PerformClick();
					}
					else if (f != form)
					{
						f.Close();
					}
				});
				// Insert > Sequence adds to the new project, whose sequence shows as the selection.
				SequenceData added = form.sequenceExplorer.AddSequence(MovementType.Linear);
				Assert.Same(added, form.sequenceExplorer.SelectedNode);
			}
		}

		[Fact]
		public void DeletingTheLastProfileLeavesTheSequenceShownAndInsertProfileSizesItAgain()
		{
			// The linear and the rotary sequence, each on its own page.
			SequenceExplorerControl explorer = this.form.sequenceExplorer;
			foreach (SequenceData sequence in explorer.Project.Sequences.Take(2))
			{
				explorer.SelectedNode = sequence.Moves[0];
				Assert.Single(Dialogs.Answer(() => this.ClickMenuItem("deleteToolStripMenuItem"), f => f.DialogResult = DialogResult.OK));
				Assert.Empty(sequence.Moves);
				Assert.Same(sequence, explorer.SelectedNode);
				Assert.True(this.form.shownPage.Visible);
				Assert.Equal("0", this.ShownText("moveTimeEntry"));

				this.ClickMenuItem("profileToolStripMenuItem");
				explorer.SelectedNode = sequence;
				Assert.Single(sequence.Moves);
				Assert.Equal("2500", this.ShownText("moveTimeEntry"));
			}
		}

		[Fact]
		public void StackedAxisShowsOnTheFirstViewAfterOpen()
		{
			ProjectData project = this.form.sequenceExplorer.Project;
			LinearSequenceData lower = (LinearSequenceData)this.form.sequenceExplorer.AddSequence(MovementType.Linear);
			((LinearSequenceData)project.Sequences[0]).StackedAxis = lower;
			project.Save(this.file);

			using (MainForm opened = new MainForm(new[] { this.file }))
			{
				Dialogs.Answer(() => { opened.Show(); Application.DoEvents(); }, f => { if (f != opened) f.Close(); });
				ComboBox stackedAxis = (ComboBox)typeof(EntryPageLinearSequence).GetField("stackedAxisComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(opened.shownPage);
				Assert.Equal(lower.Name, stackedAxis.Text);
			}
		}

		/// <summary>
		/// The text shown in the named entry of the shown page.
		/// </summary>
		private string ShownText(string entry)
		{
			return ((TypedEntryControl)this.form.shownPage.GetType().GetField(entry, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form.shownPage)).Controls.OfType<TextBox>().First().Text;
		}

		private void ClickMenuItem(string name)
		{
			((ToolStripMenuItem)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form)).PerformClick();
		}
	}
}
