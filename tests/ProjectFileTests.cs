using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Garvaren.MotorSizer;
using Xunit;

namespace Garvaren.Tests
{
	/// <summary>
	/// Tests of the project file's jobs through ProjectData and the node classes as the program
	/// joins them, with the shipped motor database: save and open, the replacement message, the
	/// stacking choices and the outcomes of a motor row that differs from the database.
	/// </summary>
	public class ProjectFileTests : IDisposable
	{
		private readonly string file = Path.Combine(Path.GetTempPath(), "Garvaren.Tests." + Guid.NewGuid().ToString("N") + ".sizer");

		/// <summary>
		/// Reads the shipped Motors.xml, copied beside the test assembly, as the program does (the
		/// code base, since the runner may run a shadow copy).
		/// </summary>
		internal static Motors LoadMotors()
		{
			AppDomain.CurrentDomain.SetData("DataDirectory", Path.GetDirectoryName(new Uri(typeof(Motors).Assembly.CodeBase).LocalPath));
			return Motors.Load();
		}

		public void Dispose()
		{
			File.Delete(this.file);
		}

		[Fact]
		public void SavedProjectOpensWithTheSameContent()
		{
			Motors motors = LoadMotors();
			ProjectData project = new ProjectData("Bench");
			project.Comment = "two axes and a spindle";

			LinearSequenceData linear = new LinearSequenceData("X axis");
			project.Nodes.Add(linear);
			linear.Comment = "carries the spindle";
			linear.Motor.Stage = motors.LinearStage.FindByName("GLS-300-2");
			linear.Motor.Motor = motors.Linear.FindByName("GLM-80");
			linear.Cooling = Cooling._20PSI;
			linear.AmbientTemperature.Unit = TemperatureUnit.Fahrenheit;
			linear.AmbientTemperature.UserValue = 77;
			for (int i = 1; i <= 2; i++)
			{
				LinearMoveData move = new LinearMoveData("Move " + i);
				linear.AddMove(move);
				move.Comment = "linear " + i;
				move.TravelLength.Unit = LengthUnit.Inch;
				move.TravelLength.UserValue = 3 * i;
				move.LoadMass.UserValue = 1.5 * i;
				move.AccelerationProfile = i == 1 ? AccelerationProfile.Sinusoidal : AccelerationProfile.Triangular;
			}

			RotarySequenceData rotary = new RotarySequenceData("Spindle");
			project.Nodes.Add(rotary);
			rotary.Motor.Stage = motors.RotaryStage.FindByName("GRS-150");
			rotary.Motor.Motor = motors.Rotary.FindByName("BM75");
			rotary.Cooling = Cooling.Vacuum;
			for (int i = 1; i <= 2; i++)
			{
				RotaryMoveData move = new RotaryMoveData("Turn " + i);
				rotary.AddMove(move);
				move.TravelLength.Unit = AngleUnit.Degrees;
				move.TravelLength.UserValue = 90 * i;
				move.DwellTime.UserValue = 20 * i;
			}

			BallScrewSequenceData screw = new BallScrewSequenceData("Z axis");
			project.Nodes.Add(screw);
			screw.Motor.Stage = motors.BallScrewStage.FindByName("GBS-200");
			screw.Motor.Motor = motors.Rotary.FindByName("GRM-100");
			screw.MaximumStaticFrictionForce.Unit = ForceUnit.Lbs;
			for (int i = 1; i <= 2; i++)
			{
				BallScrewMoveData move = new BallScrewMoveData("Lift " + i);
				screw.AddMove(move);
				move.LoadMass.Unit = MassUnit.Gram;
				move.LoadMass.UserValue = 400 * i;
				move.TravelLength.UserValue = 25 * i;
			}

			linear.StackedAxis = rotary;
			project.Save(this.file);

			ProjectData loaded = null;
			Assert.Empty(Dialogs.Answer(() => loaded = ProjectData.Load(this.file, motors), f => f.Close()));
			Assert.Equal(this.file, loaded.FileInfo.FullName);
			Assert.Equal(this.file, Garvaren.MotorSizer.Properties.Settings.Default.PrevProject);
			Assert.Equal("Bench", loaded.Name);
			Assert.Equal(project.Comment, loaded.Comment);
			Assert.Equal(3, loaded.Sequences.Count);
			for (int i = 0; i < 3; i++)
			{
				SequenceData before = project.Sequences[i];
				SequenceData after = loaded.Sequences[i];
				Assert.IsType(before.GetType(), after);
				Assert.Equal(Describe(before), Describe(after));
				Assert.Same(before.MotorData.Stage, after.MotorData.Stage);
				Assert.Same(before.MotorData.Motor, after.MotorData.Motor);
				Assert.Equal(before.MotorData.Cooling, after.MotorData.Cooling);
				Assert.Equal(before.Moves.Select(Describe), after.Moves.Select(Describe));
			}

			LinearSequenceData linearAfter = (LinearSequenceData)loaded.Sequences[0];
			Assert.Same(loaded.Sequences[1], linearAfter.StackedAxis);
			Assert.Same(SequenceData.None, loaded.Sequences[2].StackedAxis);
			Assert.Equal(TemperatureUnit.Fahrenheit, linearAfter.AmbientTemperature.Unit);
			Assert.Equal(77, linearAfter.AmbientTemperature.Value, 9);
			LinearMoveData moveAfter = (LinearMoveData)linearAfter.Moves[1];
			Assert.Equal(LengthUnit.Inch, moveAfter.TravelLength.Unit);
			Assert.Equal(6, moveAfter.TravelLength.Value, 9);
			Assert.Equal(AccelerationProfile.Triangular, moveAfter.AccelerationProfile);
			// A default kept in another unit is saved as the user's too.
			Assert.Equal(ForceUnit.Lbs, ((BallScrewSequenceData)loaded.Sequences[2]).MaximumStaticFrictionForce.Unit);
		}

		[Fact]
		public void UnknownStagesAndMotorsAreReportedButRenamedOnesAreNot()
		{
			Motors motors = LoadMotors();
			ProjectData project = new ProjectData("Old");
			foreach (string name in new[] { "Renamed", "Lost" })
			{
				LinearSequenceData sequence = new LinearSequenceData(name);
				project.Nodes.Add(sequence);
				sequence.Motor.Stage = motors.LinearStage.FindByName("GLS-100");
				sequence.AddMove(new LinearMoveData("Move"));
			}
			project.Save(this.file);
			XmlDocument doc = new XmlDocument();
			doc.Load(this.file);
			doc.SelectSingleNode("//LinearSequenceData[@name='Renamed']/Stage/@name").Value = "ABL10025";
			doc.Save(this.file);

			// An old name that was only renamed opens on its new stage without a word.
			ProjectData loaded = null;
			Assert.Empty(Dialogs.Answer(() => loaded = ProjectData.Load(this.file, motors), f => f.Close()));
			SequenceData renamed = loaded.Sequences[0];
			Assert.Same(motors.LinearStage.FindByName("ABL1000-025"), renamed.MotorData.Stage);
			Assert.True(renamed.StageReplaced);

			// Names the database does not know fall back to its first rows, all told in one
			// message.
			doc.SelectSingleNode("//LinearSequenceData[@name='Lost']/Stage/@name").Value = "GLS-999";
			doc.SelectSingleNode("//LinearSequenceData[@name='Lost']/Motor/@name").Value = "GLM-999";
			doc.Save(this.file);
			List<string> messages = Dialogs.Answer(() => loaded = ProjectData.Load(this.file, motors), f => f.Close());
			Assert.Equal(new[] { "GLS-999 was not found. The selection has been changed to (no stage)." + Environment.NewLine
				+ "GLM-999 was not found. The selection has been changed to GLM-40." }, messages);
			Assert.Same(motors.LinearStage[0], loaded.Sequences[1].MotorData.Stage);
			Assert.Same(motors.Linear[0], loaded.Sequences[1].MotorData.Motor);
			Assert.Same(motors.LinearStage.FindByName("ABL1000-025"), loaded.Sequences[0].MotorData.Stage);
		}

		[Fact]
		public void StackingOffersOnlyAxesThatDoNotLeadBack()
		{
			ProjectData project = new ProjectData("Stack");
			LinearSequenceData a = new LinearSequenceData("A");
			LinearSequenceData b = new LinearSequenceData("B");
			BallScrewSequenceData c = new BallScrewSequenceData("C");
			RotarySequenceData r = new RotarySequenceData("R");
			foreach (SequenceData sequence in new SequenceData[] { a, b, c, r })
			{
				project.Nodes.Add(sequence);
			}

			// C carries B, which carries A.
			b.StackedAxis = a;
			c.StackedAxis = b;
			Assert.Equal(new SequenceData[] { SequenceData.None, r }, project.GetAxesAvailableToStack(a));
			Assert.Equal(new SequenceData[] { SequenceData.None, a, r }, project.GetAxesAvailableToStack(b));
			Assert.Equal(new SequenceData[] { SequenceData.None, a, b, r }, project.GetAxesAvailableToStack(c));

			// Removing an axis frees the sequence that carried it.
			project.RemoveSequence(b);
			Assert.Equal(new SequenceData[] { a, c, r }, project.Sequences);
			Assert.Same(SequenceData.None, c.StackedAxis);
			Assert.Same(SequenceData.None, a.StackedAxis);
		}

		[Fact]
		public void ChangedMotorRowOpensAsTheUserChooses()
		{
			// The file comes from a colleague in another time zone, whose database has a stage of
			// its own and a newer GLM-80; Y axis stands on GLS-100, the same in both, which must
			// not ask.
			Motors theirs = LoadMotors();
			theirs.LinearStage.Rows.Add("GLS-900", null, new DateTime(2025, 1, 2), "GLM-80", 1, 4.0, 14.0);
			Motors.LinearRow changed = theirs.Linear.FindByName("GLM-80");
			changed["PeakForce"] = 999.0;
			changed.LastModified = new DateTime(2025, 1, 2);
			ProjectData project = new ProjectData("Shared");
			LinearSequenceData sequence = new LinearSequenceData("X axis");
			project.Nodes.Add(sequence);
			sequence.Motor.Stage = theirs.LinearStage.FindByName("GLS-900");
			sequence.Motor.Motor = changed;
			sequence.AddMove(new LinearMoveData("Move"));
			LinearSequenceData same = new LinearSequenceData("Y axis");
			project.Nodes.Add(same);
			same.Motor.Stage = theirs.LinearStage.FindByName("GLS-100");
			InZone("Asia/Kolkata", () => project.Save(this.file));

			Motors mine = this.Open("useCurrentRadioButton", null, out ProjectData loaded);
			Assert.Equal(240.0, mine.Linear.FindByName("GLM-80").PeakForce);
			Assert.Same(mine.Linear.FindByName("GLM-80"), loaded.Sequences[0].MotorData.Motor);
			// A row the database lacks is added, and the sequence uses it without a message.
			Assert.Same(mine.LinearStage.FindByName("GLS-900"), loaded.Sequences[0].MotorData.Stage);

			mine = this.Open("useNewRadioButton", null, out loaded);
			Assert.Equal(999.0, mine.Linear.FindByName("GLM-80").PeakForce);
			Assert.Equal(new DateTime(2025, 1, 2), mine.Linear.FindByName("GLM-80").LastModified);
			Assert.Same(mine.Linear.FindByName("GLM-80"), loaded.Sequences[0].MotorData.Motor);

			mine = this.Open("renameRadioButton", "GLM-80 (file)", out loaded);
			Assert.Equal(240.0, mine.Linear.FindByName("GLM-80").PeakForce);
			Assert.Equal(999.0, mine.Linear.FindByName("GLM-80 (file)").PeakForce);
			Assert.Same(mine.Linear.FindByName("GLM-80 (file)"), loaded.Sequences[0].MotorData.Motor);

			// Cancel stops the load and leaves the database as it was.
			mine = this.Open("cancelButton", null, out loaded);
			Assert.Null(loaded);
			Assert.Null(mine.LinearStage.FindByName("GLS-900"));
			Assert.Equal(240.0, mine.Linear.FindByName("GLM-80").PeakForce);
		}

		[Fact]
		public void CarryingAxisFollowsTheMassOfItsStackedAxis()
		{
			Motors motors = LoadMotors();
			ProjectData project = new ProjectData("Stack");
			LinearSequenceData x = new LinearSequenceData("X axis");
			LinearSequenceData y = new LinearSequenceData("Y axis");
			RotarySequenceData spindle = new RotarySequenceData("Spindle");
			BallScrewSequenceData z = new BallScrewSequenceData("Z axis");
			foreach (SequenceData sequence in new SequenceData[] { x, y, spindle, z })
			{
				project.Nodes.Add(sequence);
			}
			x.Motor.Stage = motors.LinearStage.FindByName("GLS-300-2");
			x.Motor.Motor = motors.Linear.FindByName("GLM-160");
			x.AddMove(new LinearMoveData("Move"));
			y.AddMove(new LinearMoveData("Move"));
			spindle.Motor.Stage = motors.RotaryStage.FindByName("GRS-150");
			z.Motor.Stage = motors.BallScrewStage.FindByName("GBS-200");
			x.StackedAxis = y;

			// X carries Y's stage of 9 kg and its load, through a change of either.
			y.Motor.Stage = motors.LinearStage.FindByName("GLS-100");
			Assert.Equal(9.25, x.StackedAxisMass.BaseValue, 9);
			((LinearMoveData)y.Moves[0]).LoadMass.UserValue = 1.5;
			Assert.Equal(10.5, x.StackedAxisMass.BaseValue, 9);

			// None carries nothing; a rotary or ball-screw axis carries its stage.
			x.StackedAxis = SequenceData.None;
			Assert.Equal(0, x.StackedAxisMass.BaseValue);
			x.StackedAxis = spindle;
			Assert.Equal(7.5, x.StackedAxisMass.BaseValue, 9);
			x.StackedAxis = z;
			Assert.Equal(6.5, x.StackedAxisMass.BaseValue, 9);

			// The opened project sizes X as before it was saved.
			x.StackedAxis = y;
			double force = ((LinearMoveData)x.Moves[0]).PeakAccelerationForce.BaseValue;
			project.Save(this.file);
			ProjectData loaded = null;
			Assert.Empty(Dialogs.Answer(() => loaded = ProjectData.Load(this.file, motors), f => f.Close()));
			LinearSequenceData xAfter = (LinearSequenceData)loaded.Sequences[0];
			Assert.Equal(10.5, xAfter.StackedAxisMass.BaseValue, 9);
			Assert.Equal(force, ((LinearMoveData)xAfter.Moves[0]).PeakAccelerationForce.BaseValue, 9);

			// An axis without profiles carries its stage alone.
			y.RemoveMove(y.Moves[0]);
			Assert.Equal(9, x.StackedAxisMass.BaseValue, 9);
		}

		/// <summary>
		/// Opens the file into a fresh copy of the shipped database, answering the one
		/// CompareMotorForm that it asks, about GLM-80, with the named button.
		/// </summary>
		private Motors Open(string button, string newName, out ProjectData loaded)
		{
			Motors mine = LoadMotors();
			ProjectData result = null;
			string question = null;
			List<string> dialogs = Dialogs.Answer(() => result = ProjectData.Load(this.file, mine), f =>
			{
				if (f is CompareMotorForm)
				{
					question = Field<Label>(f, "textLabel").Text;
					Control control = Field<Control>(f, button);
					if (control is RadioButton)
					{
						((RadioButton)control).Checked = true;
						control = Field<Control>(f, "okButton");
					}
					if (newName != null)
					{
						Field<TextBox>(f, "renameTextBox").Text = newName;
					}
					((Button)control).PerformClick();
				}
				else
				{
					f.Close();
				}
			});
			Assert.Single(dialogs);
			Assert.Equal("The sizer file contains a different version of the Linear Motor 'GLM-80' than is currently in your application.", question);
			loaded = result;
			return mine;
		}

		/// <summary>
		/// Runs the call with the machine's time zone set to the one named (Mono reads it from TZ).
		/// </summary>
		private static void InZone(string zone, Action call)
		{
			string old = Environment.GetEnvironmentVariable("TZ");
			Environment.SetEnvironmentVariable("TZ", zone);
			TimeZoneInfo.ClearCachedData();
			try
			{
				call();
			}
			finally
			{
				Environment.SetEnvironmentVariable("TZ", old);
				TimeZoneInfo.ClearCachedData();
			}
		}

		private static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		/// <summary>
		/// A node's type, name, comment and every value entered by the user, with its unit.
		/// </summary>
		private static string Describe(MotorSizerTreeNode node)
		{
			IEnumerable<string> values = node.GetType().GetProperties()
				.Where(p => typeof(IUnitableEmptiableWithEvents).IsAssignableFrom(p.PropertyType))
				.Select(p => new { p.Name, Value = (IUnitableEmptiableWithEvents)p.GetValue(node, null) })
				.Where(v => v.Value.UserEntered)
				.Select(v => v.Name + "=" + v.Value.Value.ToString("R") + " " + Enum.ToObject(v.Value.UnitType, v.Value.Unit));
			LinearMoveData linearMove = node as LinearMoveData;
			return node.GetType().Name + " " + node.Name + " (" + node.Comment + ") "
				+ (linearMove != null ? linearMove.AccelerationProfile + " " : "") + string.Join(", ", values);
		}
	}

	/// <summary>
	/// Answers the modal forms, message boxes too, that a call opens on this thread: a timer
	/// started before the call hands each new form to the answer, which must close it.
	/// </summary>
	internal static class Dialogs
	{
		/// <returns>the text of each form answered: a message box's message, else its title</returns>
		public static List<string> Answer(Action call, Action<Form> answer)
		{
			List<string> seen = new List<string>();
			HashSet<Form> handled = new HashSet<Form>(Application.OpenForms.Cast<Form>());
			using (Timer timer = new Timer())
			{
				timer.Interval = 50;
				timer.Tick += (sender, e) =>
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
					{
						if (form.Visible && !form.InvokeRequired && handled.Add(form))
						{
							FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
							seen.Add(message != null ? (string)message.GetValue(form) : form.Text);
							answer(form);
						}
					}
				};
				timer.Start();
				call();
			}
			return seen;
		}
	}
}
