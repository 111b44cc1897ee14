using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garvaren.MotorSizer;
using Xunit;
using Settings = Garvaren.MotorSizer.Properties.Settings;

namespace Garvaren.Tests
{
	/// <summary>
	/// Tests of the entry page for profiles and ball-screw sequences through EntryPageNode on a
	/// shown form, with nodes that carry motors of the shipped database as the program gives them:
	/// values typed in give the results of the profile and its sequence, computed values are read
	/// only, the ball-screw sequence's inputs and cooling, and the move calculator's button.
	/// </summary>
	public class EntryPageTests : IDisposable
	{
		private readonly Form form = new Form();
		private readonly EntryPageNode page = new EntryPageNode();
		private readonly Motors motors = ProjectFileTests.LoadMotors();

		public EntryPageTests()
		{
			this.form.Controls.Add(this.page);
			this.form.Show();
		}

		public void Dispose()
		{
			this.form.Dispose();
		}

		private TypedEntryControl Entry(string property)
		{
			return this.page.Controls.OfType<TypedEntryControl>().First(c => c.DataBindings[0].BindingMemberInfo.BindingField == property);
		}

		private TextBox Box(string property)
		{
			return this.Entry(property).Controls.OfType<TextBox>().Single();
		}

		/// <summary>
		/// Types a value into an entry and commits it, as leaving the field does.
		/// </summary>
		private void Enter(string property, string text)
		{
			this.Box(property).Text = text;
			this.Entry(property).EndEdit();
		}

		/// <summary>
		/// The entries that take typing, by the property each is bound to.
		/// </summary>
		private IEnumerable<string> Inputs()
		{
			return this.page.Controls.OfType<TypedEntryControl>()
				.Where(c => !c.Controls.OfType<TextBox>().Single().ReadOnly)
				.Select(c => c.DataBindings[0].BindingMemberInfo.BindingField);
		}

		private static string Shown(IUnitableEmptiableWithEvents value)
		{
			return value.UserValue.ToString("g" + Settings.Default.Precision);
		}

		/// <summary>
		/// Motors as SequenceExplorerControl.AddSequence gives them: the first of the database.
		/// </summary>
		private LinearSequenceData Linear(string name, LinearMoveData move)
		{
			LinearSequenceData sequence = new LinearSequenceData(name);
			sequence.Motor.Motor = this.motors.Linear[0];
			sequence.AddMove(move);
			return sequence;
		}

		[Fact]
		public void LinearProfileEntriesGiveTheResultsOfProfileAndSequence()
		{
			LinearMoveData move = new LinearMoveData("Move 1");
			LinearSequenceData sequence = this.Linear("X axis", move);
			this.page.ShowPage(move);

			Assert.Equal(new[] { "AccelerationTime", "TraverseTime", "DecelerationTime", "DwellTime", "LoadMass", "InclineAngle", "TravelLength", "ThrustForce" }, this.Inputs());

			// 200 mm in the default 250/1000/250 ms phases doubles the peak speed.
			this.Enter("TravelLength", "200");
			Assert.Equal(0.2, move.TravelLength.BaseValue, 9);
			Assert.Equal(0.16, move.MaximumLinearSpeed.BaseValue, 9);
			Assert.Equal(0.16, sequence.MaximumLinearSpeed.BaseValue, 9);
			Assert.Equal(Shown(move.MaximumLinearSpeed), this.Box("MaximumLinearSpeed").Text);

			this.Enter("DwellTime", "500");
			Assert.Equal(2.0, move.TotalMoveTime.BaseValue, 9);
			Assert.Equal(2.0, sequence.TotalSequenceTime.BaseValue, 9);
			Assert.Equal(Shown(move.TotalMoveTime), this.Box("TotalMoveTime").Text);

			// The profile choice is written to the move at once: a sinusoidal ramp peaks at π/2
			// of the mean acceleration 0.16 / 0.25.
			ComboBox profile = this.page.Controls.OfType<ComboBox>().Single();
			profile.SelectedItem = AccelerationProfile.Sinusoidal;
			Assert.Equal(AccelerationProfile.Sinusoidal, move.AccelerationProfile);
			Assert.Equal(Math.PI / 2 * 0.16 / 0.25, move.PeakAcceleration.BaseValue, 9);
			Assert.Equal(Shown(move.PeakAcceleration), this.Box("PeakAcceleration").Text);

			// A heavier load raises the force, the currents, the coil temperature and the bus
			// voltage of the profile and of its sequence.
			IUnitableEmptiableWithEvents[] results = { sequence.TotalRmsForce, sequence.PeakCurrent, sequence.RmsCurrent, sequence.FinalCoilTemperature, sequence.MinimumBusVoltage };
			double[] before = results.Select(r => r.BaseValue).ToArray();
			this.Enter("LoadMass", "5");
			Assert.Equal(5, move.LoadMass.BaseValue, 9);
			for (int i = 0; i < results.Length; i++)
			{
				Assert.True(results[i].BaseValue > before[i], "result " + i);
			}
			Assert.Equal(sequence.PeakCurrent.BaseValue, move.PeakCurrent.BaseValue, 9);
			Assert.Equal(Shown(move.TotalRmsForce), this.Box("TotalRmsForce").Text);
			Assert.Equal(Shown(move.FinalCoilTemperature), this.Box("FinalCoilTemperature").Text);
		}

		[Fact]
		public void RotaryProfileEntriesGiveTheResultsOfProfileAndSequence()
		{
			// The main window shows every profile on one page, so the page first shows another
			// node, and nothing of it may stay bound.
			LinearMoveData linearMove = new LinearMoveData("Move 1");
			this.Linear("X axis", linearMove);
			this.page.ShowPage(linearMove);
			this.page.HidePage();

			RotarySequenceData sequence = new RotarySequenceData("Spindle");
			sequence.Motor.Motor = this.motors.Rotary[0];
			RotaryMoveData move = new RotaryMoveData("Turn 1");
			sequence.AddMove(move);
			this.page.ShowPage(move);
			Assert.True(this.page.Visible);
			Assert.Equal(new[] { "AccelerationTime", "TraverseTime", "DecelerationTime", "DwellTime", "LoadInertia", "TravelLength", "ExtraFriction", "ThrustTorque" }, this.Inputs());
			Assert.DoesNotContain(this.page.Controls.OfType<TypedEntryControl>(), c => c.DataBindings[0].BindingMemberInfo.BindingField == "MaximumLinearSpeed");

			// 200° in the default phases doubles the peak speed of 80°/s.
			this.Enter("TravelLength", "200");
			Assert.Equal(100, linearMove.TravelLength.UserValue, 9);
			Assert.Equal(200 * Math.PI / 180, move.TravelLength.BaseValue, 9);
			Assert.Equal(160 * Math.PI / 180, move.MaximumRotarySpeed.BaseValue, 9);
			Assert.Equal(160 * Math.PI / 180, sequence.MaximumRotarySpeed.BaseValue, 9);
			Assert.Equal(Shown(move.MaximumRotarySpeed), this.Box("MaximumRotarySpeed").Text);

			IUnitableEmptiableWithEvents[] results = { sequence.TotalRmsTorque, sequence.PeakCurrent, sequence.RmsCurrent, sequence.FinalCoilTemperature, sequence.MinimumBusVoltage };
			double[] before = results.Select(r => r.BaseValue).ToArray();
			this.Enter("LoadInertia", "0.25");
			Assert.Equal(0.25, move.LoadInertia.BaseValue, 9);
			for (int i = 0; i < results.Length; i++)
			{
				Assert.True(results[i].BaseValue > before[i], "result " + i);
			}
			Assert.Equal(sequence.TotalRmsTorque.BaseValue, move.TotalRmsTorque.BaseValue, 9);
			Assert.Equal(Shown(move.TotalRmsTorque), this.Box("TotalRmsTorque").Text);
			Assert.Equal(Shown(move.PeakCurrent), this.Box("PeakCurrent").Text);

			// With the peak speed entered, as a project may hold it, the deceleration of a
			// triangular ramp still follows its time: four times L / td / (ta + 2 tt + td).
			this.page.Controls.OfType<ComboBox>().Single().SelectedItem = AccelerationProfile.Triangular;
			move.MaximumRotarySpeed.UserValue = move.MaximumRotarySpeed.UserValue;
			this.Enter("DecelerationTime", "500");
			Assert.Equal(4 * move.TravelLength.BaseValue / 0.5 / (0.25 + 2 + 0.5), move.PeakDeceleration.BaseValue, 9);
			Assert.Equal(Shown(move.PeakDeceleration), this.Box("PeakDeceleration").Text);
		}

		[Fact]
		public void BallScrewProfileEntriesGiveTheResultsOfProfileAndSequence()
		{
			BallScrewSequenceData sequence = new BallScrewSequenceData("Z axis");
			// GBS-200 turns its screw 200 times a metre and takes motor GRM-50.
			sequence.Motor.Stage = this.motors.BallScrewStage.FindByName("GBS-200");
			BallScrewMoveData move = new BallScrewMoveData("Lift 1");
			sequence.AddMove(move);
			this.page.ShowPage(move);

			Assert.Equal(new[] { "AccelerationTime", "TraverseTime", "DecelerationTime", "DwellTime", "LoadMass", "InclineAngle", "TravelLength", "ThrustForce" }, this.Inputs());
			// MoveCalculator handles every move that is not linear as rotary, so this profile has
			// the profile choice but no calculator.
			Assert.Single(this.page.Controls.OfType<ComboBox>());
			Assert.Empty(this.page.Controls.OfType<Button>());

			this.Enter("TravelLength", "50");
			this.Enter("LoadMass", "2");
			Assert.Equal(0.05, move.TravelLength.BaseValue, 9);
			Assert.Equal(2, move.LoadMass.BaseValue, 9);

			// The moving time of 1500 ms becomes 2000 ms of 3000.
			this.Enter("AccelerationTime", "500");
			this.Enter("DecelerationTime", "500");
			Assert.Equal(3.0, move.TotalMoveTime.BaseValue, 9);
			Assert.Equal(2.0 / 3, move.DutyCycle.BaseValue, 9);
			Assert.Equal(3.0, sequence.TotalSequenceTime.BaseValue, 9);
			Assert.Equal(Shown(move.TotalMoveTime), this.Box("TotalMoveTime").Text);
			Assert.Equal(Shown(move.DutyCycle), this.Box("DutyCycle").Text);

			// 50 mm is 10 turns; the peak speed of a trapezoid is twice the angle over
			// acceleration + 2 x traverse + deceleration time.
			Assert.Equal(2 * 2 * Math.PI * 10 / 3.0, move.MaximumRotarySpeed.BaseValue, 6);
			Assert.Equal(move.MaximumRotarySpeed.BaseValue, sequence.MaximumRotarySpeed.BaseValue, 9);
			Assert.True(move.TotalRmsTorque.BaseValue > 0);
			Assert.Equal(move.PeakCurrent.BaseValue, sequence.PeakCurrent.BaseValue, 9);
			Assert.True(sequence.FinalCoilTemperature.BaseValue > sequence.AmbientTemperature.BaseValue);
			Assert.True(sequence.MinimumBusVoltage.BaseValue > 0);
		}

		[Fact]
		public void BallScrewSequenceTakesFrictionTemperatureEfficiencyAndCooling()
		{
			BallScrewSequenceData sequence = new BallScrewSequenceData("Z axis");
			sequence.Motor.Motor = this.motors.Rotary[0];
			sequence.AddMove(new BallScrewMoveData("Lift 1"));
			sequence.Cooling = Cooling.Vacuum;
			this.page.ShowPage(sequence);

			Assert.Contains(this.page.Controls.OfType<TextBox>(), t => t.Text == "Z axis");
			Assert.Equal(new[] { "AmbientTemperature", "MechanicalEfficiency", "MaximumStaticFrictionForce", "DynamicFrictionCoefficient" }, this.Inputs());
			Assert.Equal(Shown(sequence.TotalSequenceTime), this.Box("TotalSequenceTime").Text);

			this.Enter("MechanicalEfficiency", "80");
			this.Enter("AmbientTemperature", "30");
			this.Enter("MaximumStaticFrictionForce", "2");
			this.Enter("DynamicFrictionCoefficient", "1.5");
			Assert.Equal(0.8, sequence.MechanicalEfficiency.BaseValue, 9);
			Assert.Equal(30, sequence.AmbientTemperature.UserValue, 9);
			Assert.Equal(2, sequence.MaximumStaticFrictionForce.UserValue, 9);
			Assert.Equal(1.5, sequence.DynamicFrictionCoefficient.UserValue, 9);

			// The cooling choice shows the sequence's cooling and writes a new choice back.
			ComboBox cooling = this.page.Controls.OfType<ComboBox>().Single();
			Assert.Equal(Cooling.Vacuum, cooling.SelectedValue);
			cooling.SelectedIndex = 0;
			Assert.Equal(Cooling.NoCooling, sequence.Cooling);
		}

		[Fact]
		public void MoveCalculatorButtonWritesTheCalculationBackToTheShownProfile()
		{
			LinearMoveData move = new LinearMoveData("Move 1");
			this.Linear("X axis", move);
			this.page.ShowPage(move);
			Button button = this.page.Controls.OfType<Button>().Single();

			// The calculator keeps the peak speed of 0.08 m/s and the peak acceleration of
			// 0.32 m/s², so 200 mm take ramps of 250 ms and a traverse of 2250 ms.
			using (Timer timer = new Timer())
			{
				timer.Interval = 50;
				timer.Tick += (sender, e) =>
				{
					MoveCalculator calculator = Application.OpenForms.OfType<MoveCalculator>().FirstOrDefault(f => f.Modal && f.Visible);
					if (calculator != null)
					{
						timer.Stop();
						TypedEntryControl distance = (TypedEntryControl)typeof(MoveCalculator)
							.GetField("distanceEntry", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(calculator);
						distance.Controls.OfType<TextBox>().Single().Text = "200";
						distance.EndEdit();
						calculator.Controls.OfType<Button>().Single(b => b.Text == "Ok").PerformClick();
					}
				};
				timer.Start();
				button.PerformClick();
			}

			Assert.Equal(0.2, move.TravelLength.BaseValue, 9);
			Assert.Equal(2.25, move.TraverseTime.BaseValue, 9);
			Assert.Equal(Shown(move.TravelLength), this.Box("TravelLength").Text);
			Assert.Equal(Shown(move.TraverseTime), this.Box("TraverseTime").Text);
			Assert.Equal(Shown(move.TotalMoveTime), this.Box("TotalMoveTime").Text);
		}

		/// <summary>
		/// A sequence of so many profiles that each column is narrower than a line of text still
		/// prints, on either sequence page.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void SequenceOfManyProfilesPrints(bool rotary)
		{
			ProjectData project = new ProjectData("Project");
			SequenceData sequence = rotary ? (SequenceData)new RotarySequenceData("Spindle") : new LinearSequenceData("X axis");
			project.Nodes.Add(sequence);
			sequence.MotorData.Motor = rotary ? (DataRow)this.motors.Rotary[0] : this.motors.Linear[0];
			for (int i = 1; i <= 60; i++)
			{
				sequence.AddMove(rotary ? (MoveData)new RotaryMoveData("P" + i) : new LinearMoveData("P" + i));
			}
			EntryPageBase page = rotary ? (EntryPageBase)new EntryPageRotarySequence() : new EntryPageLinearSequence();
			this.form.Controls.Add(page);
			page.ShowPage(sequence);

			using (Bitmap bitmap = new Bitmap(1100, 850))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				PrintPageEventArgs args = new PrintPageEventArgs(g, new Rectangle(50, 50, 1000, 750), new Rectangle(0, 0, 1100, 850), new PageSettings());
				PlottingTests.FinishesInTime(() => page.Print(args));
			}
		}

		[Fact]
		public void NameAndCommentReachOnlyTheShownNode()
		{
			// The main window shows one profile after another on this page.
			LinearMoveData first = new LinearMoveData("Move 1");
			LinearSequenceData sequence = this.Linear("X axis", first);
			LinearMoveData second = new LinearMoveData("Move 2");
			sequence.AddMove(second);
			this.page.ShowPage(first);
			this.page.HidePage();
			this.page.ShowPage(second);

			// Typed text is written when the boxes are validated, as on leaving them.
			this.page.Controls.OfType<TextBox>().Single(t => !t.Multiline).Text = "Move B";
			this.page.Controls.OfType<TextBox>().Single(t => t.Multiline).Text = "Second move";
			this.form.ValidateChildren();
			Assert.Equal("Move B", second.Name);
			Assert.Equal("Second move", second.Comment);
			Assert.Equal("Move 1", first.Name);
			Assert.Equal("", first.Comment);
		}

		[Fact]
		public void NegativesAreRefusedButWhereAValueIsSigned()
		{
			BallScrewSequenceData sequence = new BallScrewSequenceData("Z axis");
			sequence.Motor.Motor = this.motors.Rotary[0];
			BallScrewMoveData move = new BallScrewMoveData("Lift 1");
			sequence.AddMove(move);
			this.page.ShowPage(sequence);
			double efficiency = sequence.MechanicalEfficiency.UserValue;
			this.Enter("MechanicalEfficiency", "-90");
			Assert.Equal(efficiency, sequence.MechanicalEfficiency.UserValue);
			Assert.Equal(Shown(sequence.MechanicalEfficiency), this.Box("MechanicalEfficiency").Text);

			this.page.ShowPage(move);
			double mass = move.LoadMass.UserValue;
			this.Enter("LoadMass", "-5");
			this.Enter("InclineAngle", "-30");
			Assert.Equal(mass, move.LoadMass.UserValue);
			Assert.Equal(-30, move.InclineAngle.UserValue, 9);
		}
	}
}
