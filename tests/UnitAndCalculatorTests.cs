using System;
using System.Linq;
using System.Windows.Forms;
using Garvaren.Common.Plotting;
using Garvaren.MotorSizer;
using Xunit;
using Settings = Garvaren.MotorSizer.Properties.Settings;

namespace Garvaren.Tests
{
	/// <summary>
	/// Tests of the jobs that pass through the unit and move-type names mended for the sizer to
	/// compile: the move calculator's OK for a linear and a rotary move, the plot window's axis
	/// unit names, and the choice of one plot unit among the units of several moves.
	/// </summary>
	public class UnitAndCalculatorTests
	{
		/// <summary>
		/// The user picks a profile and types distance 2.5, peak speed 1 and peak acceleration 2
		/// (base units) with the move time to be calculated, then presses OK: the move takes the
		/// distance, the profile and the three phase times. A triangular ramp takes twice as long
		/// as a constant one (k v / 2a with k 4 instead of 2).
		/// </summary>
		[Theory]
		[InlineData(false, AccelerationProfile.Constant, 0.5, 2.0)]
		[InlineData(true, AccelerationProfile.Triangular, 1.0, 1.5)]
		public void MoveCalculatorOkWritesDistanceAndPhaseTimesToTheMove(bool rotary, AccelerationProfile profile, double rampTime, double traverseTime)
		{
			SequenceData sequence = rotary ? (SequenceData)new RotarySequenceData("Sequence") : new LinearSequenceData("Sequence");
			MoveData move = rotary ? (MoveData)new RotaryMoveData("Move") : new LinearMoveData("Move");
			sequence.AddMove(move);

			DialogResult result;
			double moveTime = double.NaN;
			Exception failure = null;
			using (MoveCalculator calculator = new MoveCalculator(move))
			using (Timer timer = new Timer())
			{
				timer.Interval = 50;
				timer.Tick += delegate
				{
					timer.Stop();
					try
					{
						((ComboBox)calculator.Controls.Find("accelerationTypeComboBox", true).Single()).SelectedItem = profile;
						Entry(calculator, "distanceEntry").BaseValue = 2.5;
						Entry(calculator, "velocityEntry").BaseValue = 1;
						Entry(calculator, "accelerationEntry").BaseValue = 2;
						moveTime = Entry(calculator, "timeEntry").BaseValue;
						((Button)calculator.Controls.Find("okButton", true).Single()).PerformClick();
					}
					catch (Exception e)
					{
						failure = e;
					}
					// A disabled OK, or a failure, would leave the dialog open.
					if (calculator.DialogResult == DialogResult.None)
					{
						calculator.DialogResult = DialogResult.Abort;
					}
				};
				timer.Start();
				result = calculator.ShowDialog();
			}

			if (failure != null)
			{
				throw new Exception("The calculator failed", failure);
			}
			Assert.Equal(2 * rampTime + traverseTime, moveTime, 9);
			Assert.Equal(DialogResult.OK, result);
			// Profile, distance, acceleration, traverse and deceleration time as the move now holds them.
			LinearMoveData linear = move as LinearMoveData;
			RotaryMoveData rot = move as RotaryMoveData;
			object[] written = rotary
				? new object[] { rot.AccelerationProfile, rot.TravelLength.BaseValue, rot.AccelerationTime.BaseValue, rot.TraverseTime.BaseValue, rot.DecelerationTime.BaseValue }
				: new object[] { linear.AccelerationProfile, linear.TravelLength.BaseValue, linear.AccelerationTime.BaseValue, linear.TraverseTime.BaseValue, linear.DecelerationTime.BaseValue };
			Assert.Equal(new object[] { profile, 2.5, rampTime, traverseTime, rampTime }, written);
		}

		/// <summary>
		/// A change of profile alone recalculates the phase times that OK writes: a triangular
		/// ramp to the rotary default's 80°/s at 320°/s² takes 500 ms, leaving 750 ms of the
		/// 100° at full speed.
		/// </summary>
		[Fact]
		public void MoveCalculatorRecalculatesWhenOnlyTheProfileChanges()
		{
			RotarySequenceData sequence = new RotarySequenceData("Sequence");
			RotaryMoveData move = new RotaryMoveData("Move");
			sequence.AddMove(move);
			using (MoveCalculator calculator = new MoveCalculator(move))
			{
				calculator.Show();
				((ComboBox)calculator.Controls.Find("accelerationTypeComboBox", true).Single()).SelectedItem = AccelerationProfile.Triangular;
				((Button)calculator.Controls.Find("okButton", true).Single()).PerformClick();
			}
			Assert.Equal(AccelerationProfile.Triangular, move.AccelerationProfile);
			Assert.Equal(0.5, move.AccelerationTime.BaseValue, 9);
			Assert.Equal(0.75, move.TraverseTime.BaseValue, 9);
		}

		/// <summary>
		/// An entry that keeps its number on a change of unit keeps an undefined value as it is,
		/// and a closed calculator's entries no longer follow the precision setting.
		/// </summary>
		[Fact]
		public void EntryKeepsAnUndefinedValueOnAUnitChangeAndLetsGoOfTheSettingsWhenClosed()
		{
			LinearSequenceData sequence = new LinearSequenceData("Sequence");
			LinearMoveData move = new LinearMoveData("Move");
			sequence.AddMove(move);
			TextBox speed;
			using (MoveCalculator calculator = new MoveCalculator(move))
			{
				calculator.Show();
				// With no acceleration the ramps never end, and the distance is undefined.
				((RadioButton)calculator.Controls.Find("distanceRadioButton", true).Single()).Checked = true;
				Entry(calculator, "accelerationEntry").BaseValue = 0;
				TypedEntryControl distance = Entry(calculator, "distanceEntry");
				Assert.Equal("Undefined", distance.Controls.OfType<TextBox>().Single().Text);
				ComboBox units = distance.Controls.OfType<ComboBox>().Single();
				units.SelectedIndex = (units.SelectedIndex + 1) % units.Items.Count;
				Assert.True(double.IsInfinity(distance.BaseValue));

				Entry(calculator, "velocityEntry").BaseValue = 0.0123456789;
				speed = Entry(calculator, "velocityEntry").Controls.OfType<TextBox>().Single();
			}
			string shown = speed.Text;
			Settings settings = Settings.Default;
			int precision = settings.Precision;
			try
			{
				settings.Precision = precision + 2;
				Assert.Equal(shown, speed.Text);
			}
			finally
			{
				settings.Precision = precision;
			}
		}

		/// <summary>
		/// The RMS force of a constant ramp is the integral of the square of a force that grows
		/// with speed by the friction coefficient, from (m·a + E) / η at the start to the peak: for
		/// a force rising linearly from F0 to F1 over t that is t·(F0² + F0·F1 + F1²) / 3.
		/// </summary>
		[Fact]
		public void LinearRmsForceOfAConstantRampIntegratesLoadAndFriction()
		{
			LinearSequenceData sequence = new LinearSequenceData("Sequence");
			sequence.Motor.Motor = ProjectFileTests.LoadMotors().Linear[0];
			LinearMoveData move = new LinearMoveData("Move");
			sequence.AddMove(move);
			sequence.DynamicFrictionCoefficient.UserValue = 20;
			move.LoadMass.UserValue = 5;
			move.ThrustForce.UserValue = 3;

			double efficiency = sequence.MechanicalEfficiency.BaseValue, friction = sequence.DynamicFrictionCoefficient.BaseValue;
			double ta = move.AccelerationTime.BaseValue, tt = move.TraverseTime.BaseValue, td = move.DecelerationTime.BaseValue, tw = move.DwellTime.BaseValue;
			double speed = move.MaximumLinearSpeed.BaseValue, traverse = move.TotalTraverseForce.BaseValue;
			// The traverse force is (E + c·V) / η, and the acceleration force ends at the peak.
			double extra = traverse * efficiency - friction * speed;
			double accelerationEnd = move.PeakAccelerationForce.BaseValue;
			double accelerationStart = accelerationEnd - friction * speed / efficiency;
			double inertiaForce = (accelerationStart * efficiency - extra) / move.PeakAcceleration.BaseValue * move.PeakDeceleration.BaseValue;
			double decelerationEnd = (extra - inertiaForce) / efficiency;
			double decelerationStart = decelerationEnd + friction * speed / efficiency;
			double squares = ta * (accelerationStart * accelerationStart + accelerationStart * accelerationEnd + accelerationEnd * accelerationEnd) / 3
				+ tt * traverse * traverse
				+ td * (decelerationStart * decelerationStart + decelerationStart * decelerationEnd + decelerationEnd * decelerationEnd) / 3
				+ tw * Math.Pow(move.TotalDwellForce.BaseValue, 2);
			Assert.Equal(Math.Sqrt(squares / (ta + tt + td + tw)), move.TotalRmsForce.BaseValue, 9);
		}

		private static TypedEntryControl Entry(Form form, string name)
		{
			return (TypedEntryControl)form.Controls.Find(name, true).Single();
		}

		/// <summary>
		/// The plot window names each axis after the unit the sequence's plot chose among its
		/// moves' units, the largest or the smallest as the setting says, the time axis too.
		/// </summary>
		[Theory]
		[InlineData(PlotWhichUnit.MaximumSelectedUnit, "s", "rev", "rpm", "rad/s^2")]
		[InlineData(PlotWhichUnit.MinimumSelectedUnit, "ms", "deg", "deg/s", "deg/s^2")]
		public void PlotWindowNamesAxesAfterTheSequencesUnits(PlotWhichUnit which, string time, string distance, string speed, string acceleration)
		{
			Settings settings = Settings.Default;
			PlotWhichUnit saved = settings.UseWhichUnitForPlots;
			try
			{
				settings.UseWhichUnitForPlots = which;
				RotarySequenceData sequence = new RotarySequenceData("Sequence");
				RotaryMoveData first = new RotaryMoveData("First");
				RotaryMoveData second = new RotaryMoveData("Second");
				sequence.AddMove(first);
				sequence.AddMove(second);
				// Milliseconds, degrees, degrees per second and per second squared are the default
				// units.
				first.DwellTime.Unit = TimeUnit.Seconds;
				second.TravelLength.Unit = AngleUnit.Revolutions;
				first.MaximumRotarySpeed.Unit = AngularSpeedUnit.RPMs;
				second.PeakOverallAcceleration.Unit = AngularAccelerationUnit.RadiansPerSecond2;

				using (PlotForm form = new PlotForm(sequence))
				{
					PlotArea plotArea = form.PlotArea;
					Assert.Equal(3, plotArea.Count);
					Assert.Equal(new[] { time, time, time }, plotArea.Select(p => p.PlotData.XUnits.Name));
					Assert.Equal(new[] { acceleration, speed, distance }, plotArea.Select(p => p.PlotData[0].YUnits.Name));
				}
			}
			finally
			{
				settings.UseWhichUnitForPlots = saved;
			}
		}

		[Fact]
		public void ExtremeUnitIsByConversionFactorWithTiesToTheEarliest()
		{
			// Kelvin and Celsius share the factor 1 (they differ by offset); Fahrenheit's is 5/9.
			Assert.Equal(TemperatureUnit.Kelvin, UnitConverter.GetExtremeUnit(PlotWhichUnit.MaximumSelectedUnit, TemperatureUnit.Kelvin, TemperatureUnit.Fahrenheit, TemperatureUnit.Celcius));
			Assert.Equal(TemperatureUnit.Celcius, UnitConverter.GetExtremeUnit(PlotWhichUnit.MaximumSelectedUnit, TemperatureUnit.Fahrenheit, TemperatureUnit.Celcius, TemperatureUnit.Kelvin));
			Assert.Equal(TemperatureUnit.Fahrenheit, UnitConverter.GetExtremeUnit(PlotWhichUnit.MinimumSelectedUnit, TemperatureUnit.Kelvin, TemperatureUnit.Fahrenheit));
			Assert.Equal(TimeUnit.MilliSeconds, UnitConverter.GetExtremeUnit(PlotWhichUnit.MinimumSelectedUnit, TimeUnit.Minutes, TimeUnit.MilliSeconds, TimeUnit.Seconds));
			// With no units the first declared one is returned.
			Assert.Equal(TimeUnit.Seconds, UnitConverter.GetExtremeUnit<TimeUnit>(PlotWhichUnit.MaximumSelectedUnit));
		}

		/// <summary>
		/// With peak speed to be calculated, 120 mm at 0.32 m/s² in 1500 ms (constant ramps) needs
		/// 0.1014 m/s, whose phases take the 1500 ms; in 1000 ms no speed fits and OK is disabled.
		/// </summary>
		[Fact]
		public void MoveCalculatorFindsTheSpeedThatTakesTheEnteredTime()
		{
			LinearSequenceData sequence = new LinearSequenceData("Sequence");
			LinearMoveData move = new LinearMoveData("Move");
			sequence.AddMove(move);
			using (MoveCalculator calculator = new MoveCalculator(move))
			{
				calculator.Show();
				((RadioButton)calculator.Controls.Find("velocityRadioButton", true).Single()).Checked = true;
				((ComboBox)calculator.Controls.Find("accelerationTypeComboBox", true).Single()).SelectedItem = AccelerationProfile.Constant;
				Entry(calculator, "distanceEntry").BaseValue = 0.12;
				Entry(calculator, "accelerationEntry").BaseValue = 0.32;
				Entry(calculator, "timeEntry").BaseValue = 1.5;
				Button ok = (Button)calculator.Controls.Find("okButton", true).Single();
				Assert.Equal(0.1014, Entry(calculator, "velocityEntry").BaseValue, 4);
				Assert.Equal(1.5, 2 * Entry(calculator, "accelerationTimeEntry").BaseValue + Entry(calculator, "traverseTimeEntry").BaseValue, 9);
				Assert.True(ok.Enabled);
				Entry(calculator, "timeEntry").BaseValue = 1;
				Assert.False(ok.Enabled);
			}
		}
	}
}
