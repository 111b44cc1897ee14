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
